/*
 * Reads, updates and deletes single mainOp rows by id, each on a new connection. GetById returns
 * null when no row has that id. The update and the delete change nothing, and report nothing, for
 * a missing id.
 */
using System.Linq;

namespace Com.Welrivex.Db
{
    /// <summary>
    /// 桁架操作记录
    /// </summary>
    public class MainOpDao
    {
        public MainOp GetById(long id)
        {
            string sql = "select id,batchId,serialNo,state,createTime from mainOp where id=@id";
            return SqlHelperFactory.Create().GetList<MainOp>(sql, new { id }).FirstOrDefault();
        }

        public void UpdateStateById(long id, int state)
        {
            string sql = "update mainOp set state=@state where id=@id";
            SqlHelperFactory.Create().Execute(sql, new { id, state });
        }

        public void DeleteById(long id)
        {
            string sql = "delete from mainOp where id=@id";
            SqlHelperFactory.Create().Execute(sql, new { id });
        }
    }
}
