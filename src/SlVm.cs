namespace Com.Welrivex.Service
{
    /// <summary>
    /// 条料：铺在产品下的一段玻镁板
    /// </summary>
    public class SlVm
    {
        //条料长度
        public int SlLength { get; set; }

        //裁剪长度
        public int CutLength { get; set; }

        //裁下部分是否丢弃
        public bool LostFlag { get; set; }
    }
}
