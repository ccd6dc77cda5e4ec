namespace Com.Welrivex.Db
{
    /// <summary>
    /// IMS 排产任务，字段名与 IMS 一致
    /// </summary>
    public class ImsTask
    {
        //板材长度
        public double length { get; set; }

        //板材宽度
        public double width1 { get; set; }

        //成品厚度
        public double thickness { get; set; }

        //岩棉容重
        public double rockWoolDensity { get; set; }

        //计划数量
        public int planQty { get; set; }

        //已完成数量
        public int completedQty { get; set; }

        //是否有公槽
        public int hasMaleGroove { get; set; }

        //中间补强数量
        public int centerReinforcementQty { get; set; }

        //边框补强数量
        public int borderReinforcementQty { get; set; }

        //穿管数量
        public int pipeCount { get; set; }

        //底玻镁
        public string bottomGlassMagnesium { get; set; }

        //面玻镁
        public string topGlassMagnesium { get; set; }
    }
}
