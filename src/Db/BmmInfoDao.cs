/*
 * Returns the lengths of enabled boards only (useFlag 0), in id order; a disabled or empty table
 * gives an empty list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Com.Welrivex.Db
{
    /// <summary>
    /// 玻镁板整板信息
    /// </summary>
    public class BmmInfoDao
    {
        /// <summary>
        /// 启用的整板（useFlag 0），按 id 排序
        /// </summary>
        public List<BmmInfo> GetByList()
        {
            string sql = "select id,length from bmmInfo where useFlag=@useFlag order by id";
            return SqlHelperFactory.Create().GetList<BmmInfo>(sql, new { useFlag = 0 }).ToList();
        }
    }
}
