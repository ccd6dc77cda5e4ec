/*
 * Adds qty to completedQty instead of overwriting it, so 2 plus 6 gives 8, and sets endTime. A row
 * count of 0 means no task has that id.
 */
namespace Com.Welrivex.Db
{
    /// <summary>
    /// IMS 排产任务
    /// </summary>
    public class ImsTaskDao
    {
        /// <summary>
        /// 回写完成数量及完成时间，任务不存在时返回 false
        /// </summary>
        public bool AddCompletedQty(long id, int qty, string endTime)
        {
            string sql = "update imsTask set completedQty=completedQty+@qty,endTime=@endTime where id=@id";
            return SqlHelperFactory.Create().Execute(sql, new { id, qty, endTime }) > 0;
        }
    }
}
