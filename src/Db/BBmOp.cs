/*
 * Row shape for both the bbmOp and tbmOp tables, which Dapper fills through BmOpDao by matching
 * column names. LostFlag 1 means the cut piece was discarded, and CreateTime is kept as text.
 */
namespace Com.Welrivex.Db
{
    /// <summary>
    /// 底/面玻镁转运操作记录，面玻镁无吸盘字段
    /// </summary>
    public class BBmOp
    {
        public long Id { get; set; }

        //物理板材序号
        public int SerialNo { get; set; }

        //条料Id
        public int SlId { get; set; }

        //条料长度
        public int SlLength { get; set; }

        //补偿长度
        public int CompentLength { get; set; }

        //裁剪长度
        public int CutLength { get; set; }

        //是否丢弃１丢弃０不丢弃
        public int LostFlag { get; set; }

        //吸盘位置下标
        public int CapId { get; set; }

        //吸盘使用数量
        public int CapCount { get; set; }

        //状态
        public int State { get; set; }

        public string CreateTime { get; set; }
    }
}
