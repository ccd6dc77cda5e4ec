namespace Com.Welrivex.Service
{
    /// <summary>
    /// IMS任务导入的图纸页面参数
    /// </summary>
    public class ImsTaskImportVm
    {
        //数量
        public int ProductCount { get; set; }

        //成品长度
        public int ProductLength { get; set; }

        //成品宽度
        public int ProductWidth { get; set; }

        //成品高度
        public int ProductHeight { get; set; }

        //公槽
        public int MaleFlag { get; set; }

        //是否使用底玻镁
        public bool UseBBm { get; set; }

        //是否使用面玻镁
        public bool UseTBm { get; set; }

        //是否使用岩棉
        public bool UseYm { get; set; }

        //是否使用顶层
        public bool UseTop { get; set; }

        //底玻镁高度
        public string BBmHeight { get; set; } = "0";

        //底玻镁长度
        public string BBmLength { get; set; } = "0";

        //底玻镁宽度
        public string BBmWidth { get; set; } = "0";

        //面玻镁高度
        public string TBmHeight { get; set; } = "0";

        //面玻镁长度
        public string TBmLength { get; set; } = "0";

        //面玻镁宽度
        public string TBmWidth { get; set; } = "0";

        //岩棉长度
        public string YmLength { get; set; } = "0";

        //岩棉宽度
        public string YmWidth { get; set; } = "0";

        //岩棉高度
        public string YmHeight { get; set; } = "0";

        //岩棉容重比
        public string Ym1 { get; set; } = "0";

        //补强北
        public string Ym2 { get; set; } = "0";

        //补强南
        public string Ym3 { get; set; } = "0";
    }
}
