namespace Com.Welrivex.Db
{
    /// <summary>
    /// 系统参数
    /// </summary>
    public static class SysParam
    {
        //产品间隔
        public static int ProductInterval { get; set; } = 10;

        //余料最小保留长度，短于此长度丢弃
        public static int RemainBmmMinLength { get; set; } = 500;

        //底玻镁最小裁剪长度
        public static int BBmCutMinLength { get; set; } = 100;

        //底玻镁吸盘最大长度
        public static int BBmCapMaxLength { get; set; }

        //补偿吸盘首段最大长度
        public static int CompentCapFirstMaxLength { get; set; }

        //系统位置：底玻镁或面玻镁
        public static EmSysPosition SysPosition { get; set; } = EmSysPosition.UnderPosition;
    }

    /// <summary>
    /// 系统位置
    /// </summary>
    public enum EmSysPosition
    {
        //底玻镁位置
        UnderPosition,

        //面玻镁位置
        UpPosition
    }
}
