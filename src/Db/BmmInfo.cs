namespace Com.Welrivex.Db
{
    /// <summary>
    /// 标准玻镁板整板信息
    /// </summary>
    public class BmmInfo
    {
        //长度
        public int Length { get; set; }
    }
}
