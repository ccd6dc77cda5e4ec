/*
 * Reads every width rule in id order; the state column is returned but not used to filter rows.
 */
using System.Collections.Generic;
using System.Linq;

namespace Com.Welrivex.Db
{
    /// <summary>
    /// 玻镁板宽度规则
    /// </summary>
    public class BmWidthDao
    {
        public List<BmWidth> GetAll()
        {
            string sql = "select id,minWidth,maxWidth,bmWidth,state from bmWidth order by id";
            return SqlHelperFactory.Create().GetList<BmWidth>(sql).ToList();
        }
    }
}
