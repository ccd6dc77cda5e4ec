/*
 * DeleteHis removes every row from the his table in one statement.
 */
namespace Com.Welrivex.Db
{
    /// <summary>
    /// 历史记录
    /// </summary>
    public class HisDao
    {
        public void DeleteHis()
        {
            SqlHelperFactory.Create().Execute("delete from his");
        }
    }
}
