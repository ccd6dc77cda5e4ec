/*
 * Writes batch state and output count, opening a new connection for each call. State 1 marks a
 * running batch and state 9 a finished one. UpdateRunningCompleteQty works on state, not on an id,
 * so it reaches every running batch at once.
 */
namespace Com.Welrivex.Db
{
    /// <summary>
    /// 生产批次
    /// </summary>
    public class BatchDao
    {
        /// <summary>
        /// 开始生产：状态 1
        /// </summary>
        public void UpdateBegin(long id)
        {
            UpdateState(id, 1);
        }

        /// <summary>
        /// 完成生产：状态 9
        /// </summary>
        public void UpdateEnd(long id)
        {
            UpdateState(id, 9);
        }

        public void UpdateCompleteQty(long id, int qty)
        {
            string sql = "update batch set completeQty=@qty where id=@id";
            SqlHelperFactory.Create().Execute(sql, new { id, qty });
        }

        /// <summary>
        /// 生产中批次的出板数量只增不减
        /// </summary>
        public void UpdateRunningCompleteQty(int qty)
        {
            // The count only rises. With completeQty 3, a qty of 4 sets 4; a later qty of 2 fails
            // completeQty<2 and leaves 4. A qty equal to the stored count also changes nothing.
            string sql = "update batch set completeQty=@qty where state=@state and completeQty<@qty";
            SqlHelperFactory.Create().Execute(sql, new { qty, state = 1 });
        }

        private void UpdateState(long id, int state)
        {
            string sql = "update batch set state=@state where id=@id";
            SqlHelperFactory.Create().Execute(sql, new { id, state });
        }
    }
}
