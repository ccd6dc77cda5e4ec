/*
 * Row shape for the mainOp table, which Dapper fills from the five columns MainOpDao selects.
 */
namespace Com.Welrivex.Db
{
    /// <summary>
    /// 桁架操作记录
    /// </summary>
    public class MainOp
    {
        public long Id { get; set; }

        //生产批次id
        public long BatchId { get; set; }

        //物理产品序号
        public int SerialNo { get; set; }

        //状态
        public int State { get; set; }

        public string CreateTime { get; set; }
    }
}
