/*
 * Builds a new SQLite database from schema.sql and seeds it with two board lengths, one width rule
 * and one IMS task. It then runs the whole flow once. CreateVm turns the task into drawing
 * parameters, which are saved as a batch row with a JSON content column. MainQtyService begins and
 * ends production for that batch, and the batches and the task's completed quantity are printed.
 * ConnectionString must be set before the first SqlHelperFactory.Create call, because every later
 * database call builds its helper from the current value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using Com.Welrivex.Db;
using Com.Welrivex.Device;
using Com.Welrivex.Service;

namespace Com.Welrivex.Example
{
    /// <summary>
    /// 示例：IMS 任务转参数，开始生产，控制器出板，完成生产并回写
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            //由 schema.sql 新建数据库文件
            string file = Path.Combine(AppContext.BaseDirectory, "welrivex.db");
            // Deleting the old file lets schema.sql run against an empty database; File.Delete
            // does not throw when the file is absent.
            File.Delete(file);
            SqlHelperFactory.ConnectionString = string.Format("Data Source={0};Pooling=False", file);
            var db = SqlHelperFactory.Create();
            // The whole schema script runs in one Execute call.
            db.Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Db", "schema.sql")));

            //两种整板，一条宽度规则，一个 IMS 任务
            db.Execute("insert into bmmInfo(length,height,useFlag) values (@a,5,0),(@b,5,0)", new { a = 2440, b = 3050 });
            db.Execute("insert into bmWidth(minWidth,maxWidth,bmWidth,state) values (@min,@max,@width,0)", new { min = 900, max = 1200, width = 1220 });
            // The task has length 6000, width1 1150, plan 3 and done 0, and it has a male groove,
            // so ProductCount should come out as 3.
            db.Execute(@"insert into imsTask(length,width1,thickness,rockWoolDensity,planQty,completedQty,hasMaleGroove,
                centerReinforcementQty,borderReinforcementQty,pipeCount,bottomGlassMagnesium,topGlassMagnesium)
                values (6000,1150,50,120,3,0,1,1,0,0,@bottom,@top)", new { bottom = "5mm", top = "4mm" });
            // Single throws unless exactly one task row exists.
            var task = db.GetList<ImsTask>("select * from imsTask").Single();

            //IMS 任务转图纸参数
            var warnings = new List<string>();
            // CreateVm appends a message to warnings for each value it cannot fill.
            var vm = new ImsTaskImportService().CreateVm(task, warnings);
            Console.WriteLine(JsonSerializer.Serialize(vm, new JsonSerializerOptions() { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
            Console.WriteLine(string.Format("警告：{0}", warnings.Count == 0 ? "无" : string.Join("；", warnings)));

            //按参数保存批次
            var content = new BatchContent()
            {
                UseTBmFlag = vm.UseTBm ? 1 : 0,
                BBmHeight = Num(vm.BBmHeight),
                TBmHeight = Num(vm.TBmHeight),
                TBmWidth = Num(vm.TBmWidth),
                YmHeight = Num(vm.YmHeight),
                YmLength = Num(vm.YmLength),
                YmWidth = Num(vm.YmWidth),
                Ym1 = Num(vm.Ym1),
                Ym2 = int.Parse(vm.Ym2),
                Ym3 = int.Parse(vm.Ym3)
            };
            // imstaskId 1 is the id of the only task row in the new table. The content JSON is
            // read back later through Batch.GetContent.
            db.Execute(@"insert into batch(imstaskId,productLength,productWidth,productHeight,productCount,bmLength,bmWidth,bmHeight,
                maleFlag,useBbmFlag,useYmFlag,useTBmFlag,useTopFlag,content)
                values (1,@ProductLength,@ProductWidth,@ProductHeight,@ProductCount,@bmLength,@bmWidth,@bmHeight,
                @MaleFlag,@useBbm,@useYm,@useTBm,@useTop,@content)",
                new
                {
                    vm.ProductLength, vm.ProductWidth, vm.ProductHeight, vm.ProductCount, vm.MaleFlag,
                    bmLength = Num(vm.BBmLength), bmWidth = Num(vm.BBmWidth), bmHeight = Num(vm.BBmHeight),
                    useBbm = vm.UseBBm ? 1 : 0, useYm = vm.UseYm ? 1 : 0, useTBm = vm.UseTBm ? 1 : 0, useTop = vm.UseTop ? 1 : 0,
                    content = JsonSerializer.Serialize(content)
                });
            var batch = db.GetList<Batch>("select * from batch").Single();

            //开始生产，控制器出板 3 块，完成生产
            var service = new MainQtyService();
            service.Begin(batch);
            // End takes this count, so the batch shows 3 and the task's completedQty goes from 0
            // to 3.
            DeviceManager.Instance.WriteItemValue("ns=3;s=\"DB_Qty\".\"P02\"", (Int16)3);
            service.End(batch);

            foreach (var b in QueryService.GetBatchList())
            {
                Console.WriteLine(string.Format("批次 {0}：{1}x{2}x{3} 数量 {4} 整板长 {5} 公槽 {6} 面玻镁 {7} 状态 {8}",
                    b.Id, b.ProductLength, b.ProductWidth, b.ProductHeight, b.ProductCount, b.BmLength, b.MaleFlagName, b.UseTBmFlagName, b.StateName));
            }
            Console.WriteLine(string.Format("IMS 任务已完成数量：{0}", db.GetList<int>("select completedQty from imsTask").Single()));
        }

        /// <summary>
        /// The invariant culture parses "43.8" the same way on every machine locale; an empty or
        /// non-numeric string throws FormatException.
        /// </summary>
        private static double Num(string text)
        {
            return double.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
