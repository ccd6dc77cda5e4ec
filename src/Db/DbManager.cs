/*
 * Holds one shared instance of each DAO in static fields, created when the class is first used.
 * The two BmOpDao instances differ only in their table name.
 */
namespace Com.Welrivex.Db
{
    /// <summary>
    /// 数据访问入口
    /// </summary>
    public static class DbManager
    {
        public static BmWidthDao BmWidth = new BmWidthDao();

        public static BmmInfoDao BmmInfo = new BmmInfoDao();

        public static BatchDao Batch = new BatchDao();

        public static HisDao His = new HisDao();

        public static ImsTaskDao ImsTask = new ImsTaskDao();

        //底玻镁转运操作记录
        public static BmOpDao BBmOp = new BmOpDao("bbmOp");

        //面玻镁转运操作记录
        public static BmOpDao TBmOp = new BmOpDao("tbmOp");

        public static MainOpDao MainOp = new MainOpDao();
    }
}
