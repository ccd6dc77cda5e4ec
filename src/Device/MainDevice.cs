namespace Com.Welrivex.Device
{
    /// <summary>
    /// 正式生产（桁架）设备
    /// </summary>
    public class MainDevice
    {
        //数量数据区
        public DbQty DbQty { get; private set; } = new DbQty();
    }
}
