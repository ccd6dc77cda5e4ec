/*
 * Static read and maintenance calls behind the record pages. List queries run raw SQL through
 * SqlHelperFactory and map the columns onto the view models. Single-record reads, state updates
 * and deletes go through DbManager repositories. The board operation calls choose the bbmOp or
 * tbmOp store from SysParam.SysPosition, so one set of methods serves either station position.
 * Lists are newest first, except the board catalogue, which is in ascending Id order.
 */
using Com.Welrivex.Db;
using System.Collections.Generic;
using System.Linq;

namespace Com.Welrivex.Service
{
    /// <summary>
    /// 查询服务
    /// 玻镁板，玻璃钢，底/面玻镁转运操作记录，桁架操作记录
    /// </summary>
    public class QueryService
    {
        #region 底玻镁及其资源

        public static List<BmmInfoVm> GetBmmList()
        {
            // useFlag 0 shows as enabled and any other value as disabled. This is the opposite
            // sense to the flags in the batch query, where 1 means on.
            string sql = @"select id,length,height,
                (CASE useFlag WHEN  0 THEN '启用' ELSE '禁用' END) AS useFlagName from bmmInfo order by Id";
            return SqlHelperFactory.Create().GetList<BmmInfoVm>(sql).ToList();
        }

        #endregion

        #region 玻璃钢及其资源

        public static List<BatchVm> GetBatchList()
        {
            // Flags and state are turned into text inside SQL, so BatchVm never sees the raw
            // codes.
            string sql = @"select id,productLength,productWidth,productHeight,productCount,bmLength,bmHeight,bmWidth,createTime,
                (CASE maleFlag WHEN  0 THEN '凹边框' ELSE '凸边框' END) AS maleFlagName,
                (CASE useBbmFlag WHEN  1 THEN '开启' ELSE '不开启' END) AS useBbmFlagName,
                (CASE useYmFlag WHEN  1 THEN '开启' ELSE '不开启' END) AS useYmFlagName,
                (CASE useTopFlag WHEN  1 THEN '开启' ELSE '不开启' END) AS useTopFlagName,
                (CASE useTBmFlag WHEN  1 THEN '开启' ELSE '不开启' END) AS useTBmFlagName,
                (CASE state WHEN  0 THEN '待生产' WHEN 1 THEN '生产中' ELSE '完成' END) AS stateName 
                from batch order by Id desc";
            return SqlHelperFactory.Create().GetList<BatchVm>(sql).ToList();
        }

        #endregion

        #region 底玻镁转运操作记录

        public static List<BBmOpVm> GetBBmOpList() 
        {
            string sql=""; 
            // The under position reads bbmOp, including the cap columns. Any other position reads
            // tbmOp, whose query selects no cap columns, so CapId and CapCount are not filled from
            // it.
            if(SysParam.SysPosition==EmSysPosition.UnderPosition)
            {
                sql = @"select id,serialNo,slId,slLength,compentLength,cutLength,lostFlag,capId,capCount,state,createTime 
                from bbmOp order by Id desc"; 
            }
            else
            {
                sql=@"select id,serialNo,slId,slLength,compentLength,cutLength,lostFlag,state,createTime
                from tbmOp order by Id desc";
            }
            return SqlHelperFactory.Create().GetList<BBmOpVm>(sql).ToList(); 
        }

        /// <summary>
        /// Uses the same position switch as the list query, so the id is looked up in the table the
        /// list came from.
        /// </summary>
        public static BBmOp GetBBmOpById(long id)
        {
            if (SysParam.SysPosition == EmSysPosition.UnderPosition)
            {
                return DbManager.BBmOp.GetById(id);
            }
            return DbManager.TBmOp.GetById(id);
        }

        public static void UpdateBBmOpStateById(long id, int state)
        {
            if (SysParam.SysPosition == EmSysPosition.UnderPosition)
            {
                DbManager.BBmOp.UpdateStateById(id, state);
            }
            else
            {
                DbManager.TBmOp.UpdateStateById(id, state); 
            }
        }

        /// <summary>
        /// Only the current position's table is affected; the other station's records are
        /// untouched.
        /// </summary>
        public static void BBmOpDelete() 
        {
            if (SysParam.SysPosition == EmSysPosition.UnderPosition)
            {
                DbManager.BBmOp.Delete();
            }
            else
            {
                DbManager.TBmOp.Delete();
            }
        }

        public static void BBmOpDeleteBySerialNo(int serialNo)
        {
            if (SysParam.SysPosition == EmSysPosition.UnderPosition)
            {
                DbManager.BBmOp.DeleteBySerialNo(serialNo);
            }
            else
            {
                DbManager.TBmOp.DeleteBySerialNo(serialNo);
            }
        }

        #endregion

        #region 桁架操作记录

        public static List<MainOpVm> GetMainOpList()
        {
            // Truss records do not depend on station position and always come from mainOp.
            string sql = @"select id,batchId,serialNo,state,createTime
                from mainOp order by Id desc";
            return SqlHelperFactory.Create().GetList<MainOpVm>(sql).ToList();
        }

        public static MainOp GetMainOpById(long id)
        {
            return DbManager.MainOp.GetById(id);
        }

        public static void UpdateMainOpStateById(long id, int state)
        {
            DbManager.MainOp.UpdateStateById(id, state);
        }

        public static void MainOpDeleteById(long id)
        {
            DbManager.MainOp.DeleteById(id);
        }

        #endregion
    }
}
