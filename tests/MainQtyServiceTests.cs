using System;
using System.Linq;
using System.Threading;
using Com.Welrivex.Db;
using Com.Welrivex.Device;
using Com.Welrivex.Service;
using Xunit;

namespace Com.Welrivex.Tests
{
    /// <summary>
    /// Drives MainQtyService against the controller nodes and a new database. Begin sends the
    /// parameter block and starts tracking, and tracking follows P02 upward while the batch runs.
    /// End takes the last P02, clears the block, closes the batch and adds the count to the IMS
    /// task. Nodes are read back through DeviceManager and compared by exact boxed type. The timer
    /// lives on the shared DeviceManager, so tests stop tracking in finally.
    /// </summary>
    public class MainQtyServiceTests
    {
        /// <summary>
        /// Ym2 1 and Ym3 0 in this JSON appear later as RWReinforceChannel {1,0}; the face board is
        /// on with height 4.
        /// </summary>
        private const string Content = "{\"UseTBmFlag\":1,\"BBmHeight\":5,\"TBmHeight\":4,\"TBmWidth\":1220,\"YmHeight\":43.8,\"YmLength\":1200,\"YmWidth\":95,\"Ym1\":120,\"Ym2\":1,\"Ym3\":0}";

        private static object Node(string name)
        {
            return DeviceManager.Instance.ReadItemValue(string.Format("ns=3;s=\"DB_Qty\".\"{0}\"", name));
        }

        /// <summary>
        /// Reads the DB_CommFromPC area, which the service writes outside DbQty.
        /// </summary>
        private static object Comm(string name)
        {
            return DeviceManager.Instance.ReadItemValue(string.Format("ns=3;s=\"DB_CommFromPC\".\"{0}\"", name));
        }

        private static void SetP02(Int16 qty)
        {
            DeviceManager.Instance.WriteItemValue("ns=3;s=\"DB_Qty\".\"P02\"", qty);
        }

        /// <summary>
        /// 新建数据库，存一个 IMS 任务和一个批次，返回从库中读出的批次
        /// </summary>
        private static Batch NewBatch(string content, long imstaskId = 1)
        {
            var db = TestDb.Fresh();
            // Node values persist in the shared DeviceManager between tests while the database is
            // new, so P02 is reset here.
            SetP02(0);
            // The batch starts with completeQty 3 so that Begin's reset to 0 can be seen; the task
            // starts at plan 10, done 2.
            db.Execute("insert into imsTask(planQty,completedQty) values (10,2)");
            db.Execute(@"insert into batch(imstaskId,productLength,productWidth,productHeight,productCount,maleFlag,content,completeQty)
                values (@imstaskId,6000,1150,50,8,1,@content,3)", new { imstaskId, content });
            return db.GetList<Batch>("select * from batch").Single();
        }

        private static int Stored(string column)
        {
            return SqlHelperFactory.Create().GetList<int>(string.Format("select {0} from batch", column)).Single();
        }

        private static void AssertBlock(float[] expected)
        {
            var names = new[] { "P29", "P30", "P31", "P36", "P37", "P38", "P39", "P44", "P45", "P46" };
            // Convert.ToSingle lets nodes that were never written, which read as int 0, compare as
            // 0f.
            Assert.Equal(expected, names.Select(x => Convert.ToSingle(Node(x))));
        }

        [Fact]
        public void Begin_SendsTheBlockAndStartsTheBatch()
        {
            var b = NewBatch(Content);
            var service = new MainQtyService();
            try
            {
                service.Begin(b);
            }
            finally
            {
                DeviceManager.Instance.Batch.StopQtyTracking();
            }

            Assert.Equal((Int16)8, Node("P01"));
            Assert.Equal((Int16)1, Node("P28"));
            AssertBlock(new float[] { 6000, 1150, 50, 5, 4, 5990, 1220, 1200, 95, 43.8f });
            Assert.Equal(120f, Comm("WriteDownDataReserved_5"));
            Assert.Equal(new Int16[] { 1, 0 }, (Int16[])Comm("RWReinforceChannel"));
            Assert.Equal(true, Comm("bReserved_26"));
            Assert.Equal(true, Node("P10_0"));
            // Begin resets the count both on the object and in the stored row.
            Assert.Equal(0, b.CompleteQty);
            Assert.Equal(0, Stored("completeQty"));
            Assert.Equal(1, Stored("state"));

            // 不用面玻镁时 P37–P39 为 0
            service.SetMainQty(NewBatch(Content.Replace("\"UseTBmFlag\":1", "\"UseTBmFlag\":0")));
            AssertBlock(new float[] { 6000, 1150, 50, 5, 0, 0, 0, 1200, 95, 43.8f });
        }

        [Fact]
        public void Running_CompleteQtyFollowsP02Upward()
        {
            var b = NewBatch(Content);
            var service = new MainQtyService();
            service.Begin(b);
            try
            {
                SetP02(4);
                // Two seconds allow at least one 1000 ms tick after the write; 4 is above 0, so
                // the count rises.
                Thread.Sleep(2000);
                Assert.Equal(4, Stored("completeQty"));

                SetP02(2);
                Thread.Sleep(1200);
                // 2 is below 4, so the update matches no row and the count stays 4.
                Assert.Equal(4, Stored("completeQty"));
            }
            finally
            {
                DeviceManager.Instance.Batch.StopQtyTracking();
            }
        }

        [Fact]
        public void End_TakesP02ClearsTheBlockAndWritesBack()
        {
            var b = NewBatch(Content);
            var service = new MainQtyService();
            service.Begin(b);
            // A his row is added so that End's clearing of the table can be seen.
            SqlHelperFactory.Create().Execute("insert into his default values");
            SetP02(6);
            service.End(b);

            // P02 6 becomes completeQty 6, and the task's completedQty goes from 2 to 8.
            Assert.Equal(6, Stored("completeQty"));
            Assert.Equal(9, Stored("state"));
            Assert.Equal((Int16)0, Node("P01"));
            Assert.Equal((Int16)0, Node("P28"));
            AssertBlock(new float[10]);
            Assert.Equal(0f, Comm("WriteDownDataReserved_5"));
            Assert.Equal(new Int16[] { 0, 0 }, (Int16[])Comm("RWReinforceChannel"));
            var task = SqlHelperFactory.Create().GetList<ImsTask>("select * from imsTask").Single();
            Assert.Equal(8, task.completedQty);
            Assert.False(string.IsNullOrEmpty(SqlHelperFactory.Create().GetList<string>("select endTime from imsTask").Single()));
            Assert.Equal(0, SqlHelperFactory.Create().GetList<int>("select count(*) from his").Single());

            // 跟踪已停止：之后的 P02 不再写入
            SetP02(9);
            // Setting state back to 1 shows that the count stays 6 because the timer has stopped,
            // not because the state filter excludes the batch.
            SqlHelperFactory.Create().Execute("update batch set state=1");
            Thread.Sleep(1200);
            Assert.Equal(6, Stored("completeQty"));

            // 无任务 id 或未出板时不回写
            foreach (var pair in new[] { new { Task = 0L, Qty = (Int16)5 }, new { Task = 1L, Qty = (Int16)0 } })
            {
                // Each NewBatch creates a new database, so 2 and the null endTime are the seeded
                // values; task id 0 and output 0 each skip the write-back.
                var skipped = NewBatch(Content, pair.Task);
                service.Begin(skipped);
                SetP02(pair.Qty);
                service.End(skipped);
                Assert.Equal(2, SqlHelperFactory.Create().GetList<int>("select completedQty from imsTask").Single());
                Assert.Null(SqlHelperFactory.Create().GetList<string>("select endTime from imsTask").Single());
            }
        }

        [Fact]
        public void SetMainQtyAndClearMainQty_OnTheirOwn()
        {
            var service = new MainQtyService();
            service.SetMainQty(NewBatch(Content));
            AssertBlock(new float[] { 6000, 1150, 50, 5, 4, 5990, 1220, 1200, 95, 43.8f });
            Assert.Equal((Int16)8, Node("P01"));

            // bReserved_26 is set to false first, so the check after ClearMainQty proves that the
            // method writes true.
            DeviceManager.Instance.WriteItemValue("ns=3;s=\"DB_CommFromPC\".\"bReserved_26\"", false);
            service.ClearMainQty();
            AssertBlock(new float[10]);
            Assert.Equal((Int16)0, Node("P01"));
            Assert.Equal(true, Comm("bReserved_26"));
        }
    }
}
