/*
 * One DAO class serves both operation tables. The table name given to the constructor is formatted
 * into each statement, while ids and serial numbers are passed as parameters. DbManager creates
 * the bbmOp and tbmOp instances. GetById returns null when no row matches.
 */
using System.Linq;

namespace Com.Welrivex.Db
{
    /// <summary>
    /// 底/面玻镁转运操作记录，表名 bbmOp 或 tbmOp
    /// </summary>
    public class BmOpDao
    {
        private string _table;

        public BmOpDao(string table)
        {
            _table = table;
        }

        public BBmOp GetById(long id)
        {
            string sql = string.Format("select * from {0} where id=@id", _table);
            return SqlHelperFactory.Create().GetList<BBmOp>(sql, new { id }).FirstOrDefault();
        }

        public void UpdateStateById(long id, int state)
        {
            string sql = string.Format("update {0} set state=@state where id=@id", _table);
            SqlHelperFactory.Create().Execute(sql, new { id, state });
        }

        /// <summary>
        /// 删除全部记录
        /// </summary>
        public void Delete()
        {
            // There is no where clause, so every row of the table goes.
            SqlHelperFactory.Create().Execute(string.Format("delete from {0}", _table));
        }

        public void DeleteBySerialNo(int serialNo)
        {
            string sql = string.Format("delete from {0} where serialNo=@serialNo", _table);
            SqlHelperFactory.Create().Execute(sql, new { serialNo });
        }
    }
}
