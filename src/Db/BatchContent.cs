namespace Com.Welrivex.Db
{
    /// <summary>
    /// 批次参数：玻镁板及岩棉尺寸
    /// </summary>
    public class BatchContent
    {
        //面玻镁1启用0不启用
        public int UseTBmFlag { get; set; }

        //底玻镁高度
        public double BBmHeight { get; set; }

        //面玻镁高度
        public double TBmHeight { get; set; }

        //面玻镁宽度
        public double TBmWidth { get; set; }

        //岩棉高度
        public double YmHeight { get; set; }

        //岩棉长度
        public double YmLength { get; set; }

        //岩棉宽度
        public double YmWidth { get; set; }

        //岩棉容重比
        public double Ym1 { get; set; }

        //补强北
        public int Ym2 { get; set; }

        //补强南
        public int Ym3 { get; set; }
    }
}
