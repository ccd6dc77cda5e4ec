namespace Com.Welrivex.Db
{
    /// <summary>
    /// 玻镁板宽度规则：产品宽度在 [minWidth, maxWidth] 内时使用 bmWidth
    /// </summary>
    public class BmWidth
    {
        //状态 0 有效
        public int state { get; set; }

        //最小产品宽度
        public int minWidth { get; set; }

        //最大产品宽度
        public int maxWidth { get; set; }

        //玻镁板宽度
        public int bmWidth { get; set; }
    }
}
