/*
 * Checks that QueryService reads rows from a fresh SQLite database, turns numeric codes into
 * display labels, and that its update, fetch and delete calls reach the right rows. Each test
 * seeds raw rows through SqlHelper.Execute and then calls only static QueryService methods. The
 * shared connection string and SysParam.SysPosition set by TestDb.Fresh therefore decide which
 * database and table those calls use.
 */
using System.Linq;
using Com.Welrivex.Db;
using Com.Welrivex.Service;
using Xunit;

namespace Com.Welrivex.Tests
{
    public class QueryServiceTests
    {
        [Fact]
        public void GetBmmList_ShowsUseFlagAsEnabledOnlyForZero()
        {
            var db = TestDb.Fresh();
            db.Execute("insert into bmmInfo(length,height,useFlag) values (2440,5,0),(3000,6,1)");

            var list = QueryService.GetBmmList();

            Assert.Equal(new[] { 2440, 3000 }, list.Select(x => x.Length));
            // A useFlag of 0 must map to the first label and 1 to the second.
            Assert.Equal(new[] { "启用", "禁用" }, list.Select(x => x.UseFlagName));
            Assert.Equal(5, list[0].Height);
        }

        [Fact]
        public void GetBatchList_NewestFirstWithNames()
        {
            var db = TestDb.Fresh();
            db.Execute(@"insert into batch(productLength,maleFlag,useBbmFlag,useYmFlag,useTBmFlag,useTopFlag,state) values
                (6000,0,1,0,1,0,0),(5000,1,0,1,0,1,1),(4000,1,1,1,1,1,9)");

            var list = QueryService.GetBatchList();

            // Rows were inserted as 6000, 5000, 4000, so the reversed order shows the newest row
            // comes first. State 9 maps to the first label, 1 to the second and 0 to the third.
            Assert.Equal(new[] { 4000, 5000, 6000 }, list.Select(x => x.ProductLength));
            Assert.Equal(new[] { "完成", "生产中", "待生产" }, list.Select(x => x.StateName));
            // list[2] is the 6000 row with maleFlag 0 and list[1] the 5000 row with maleFlag 1.
            // Their four use flags alternate, so each name must follow its own column.
            Assert.Equal("凹边框", list[2].MaleFlagName);
            Assert.Equal("凸边框", list[1].MaleFlagName);
            Assert.Equal(new[] { "开启", "不开启", "开启", "不开启" },
                new[] { list[2].UseBbmFlagName, list[2].UseYmFlagName, list[2].UseTBmFlagName, list[2].UseTopFlagName });
            Assert.Equal(new[] { "不开启", "开启", "不开启", "开启" },
                new[] { list[1].UseBbmFlagName, list[1].UseYmFlagName, list[1].UseTBmFlagName, list[1].UseTopFlagName });
            // createTime is not in the insert, so its value has to come from the table itself.
            Assert.False(string.IsNullOrEmpty(list[0].CreateTime));
        }

        [Fact]
        public void BBmOp_WorksOnTheTableOfEachPosition()
        {
            var db = TestDb.Fresh();
            db.Execute(@"insert into bbmOp(serialNo,slLength,cutLength,lostFlag,capId,capCount,state) values
                (1,2000,440,1,3,2,2),(2,2440,0,0,1,1,0)");
            db.Execute("insert into tbmOp(serialNo,slLength,cutLength,lostFlag,state) values (7,1000,0,0,-1)");

            var under = QueryService.GetBBmOpList();
            // With the under position set by TestDb.Fresh, only bbmOp rows appear, ordered by
            // serialNo descending, and the tbmOp row is absent.
            Assert.Equal(new[] { 2, 1 }, under.Select(x => x.SerialNo));
            Assert.Equal("0-待送料", under[0].StateStr);
            Assert.Equal("不裁剪", under[0].CutFlagStr);
            Assert.Equal("不丢弃", under[0].FinishLostFlagStr);
            Assert.Equal("2-送料完成", under[1].StateStr);
            Assert.Equal("裁剪", under[1].CutFlagStr);
            Assert.Equal("丢弃", under[1].FinishLostFlagStr);
            // BmLength of the serial 1 row is slLength plus cutLength, 2000 + 440 = 2440, and the
            // non-zero cutLength gives the cut label.
            Assert.Equal(2440, under[1].BmLength);
            Assert.Equal(3, under[1].CapId);

            long firstId = under[1].Id;
            QueryService.UpdateBBmOpStateById(firstId, 5);
            Assert.Equal(5, QueryService.GetBBmOpById(firstId).State);
            // Removes the serial 2 row, leaving only the row whose state was just set to 5.
            QueryService.BBmOpDeleteBySerialNo(2);
            Assert.Single(QueryService.GetBBmOpList());

            // Switching the static position sends the same calls to tbmOp, whose single row has
            // state -1.
            SysParam.SysPosition = EmSysPosition.UpPosition;
            var up = QueryService.GetBBmOpList();
            Assert.Single(up);
            Assert.Equal("-1-待抓板", up[0].StateStr);
            QueryService.UpdateBBmOpStateById(up[0].Id, 4);
            Assert.Equal(4, QueryService.GetBBmOpById(up[0].Id).State);
            // The no-argument delete empties only the current table; after switching back, the
            // bbmOp row with state 5 is still there.
            QueryService.BBmOpDelete();
            Assert.Empty(QueryService.GetBBmOpList());

            SysParam.SysPosition = EmSysPosition.UnderPosition;
            var left = QueryService.GetBBmOpList();
            Assert.Single(left);
            Assert.Equal(5, left[0].State);
        }

        [Fact]
        public void MainOp_ListGetUpdateDelete()
        {
            var db = TestDb.Fresh();
            db.Execute("insert into mainOp(batchId,serialNo,state) values (3,1,0),(3,2,1),(3,3,7)");

            var list = QueryService.GetMainOpList();
            Assert.Equal(new[] { 3, 2, 1 }, list.Select(x => x.SerialNo));
            // Rows are ordered by serialNo descending, and state 7 has no named value, so it gets
            // the unknown label.
            Assert.Equal(new[] { "7-未知", "1-已处理", "0-未处理" }, list.Select(x => x.StateStr));

            long id = list[2].Id;
            QueryService.UpdateMainOpStateById(id, 1);
            var op = QueryService.GetMainOpById(id);
            Assert.Equal(1, op.State);
            Assert.Equal(3, op.BatchId);

            QueryService.MainOpDeleteById(id);
            // After deletion, the lookup by id returns null rather than throwing.
            Assert.Null(QueryService.GetMainOpById(id));
            Assert.Equal(2, QueryService.GetMainOpList().Count);
        }
    }
}
