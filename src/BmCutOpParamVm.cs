namespace Com.Welrivex.Service
{
    /// <summary>
    /// 玻镁板裁剪计算参数
    /// </summary>
    public class BmCutOpParamVm
    {
        //整板长度
        public int BmLength { get; set; }

        //产品所需玻镁板长度
        public int BmProductLength { get; set; }

        //上一产品留下的余料长度
        public int RemainLength { get; set; }

        //余料最小保留长度
        public int RemainMinLength { get; set; }

        //最小裁剪长度
        public int BmMinCutLength { get; set; }

        //吸盘最大长度
        public int CapMaxLength { get; set; }

        //补偿吸盘首段最大长度
        public int CompentCapFirstMaxLength { get; set; }

        //计算后留给下一产品的余料长度
        public int CalculatedRemainLength { get; set; }
    }
}
