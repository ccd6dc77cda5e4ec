/*
 * Checks the board-cutting rules and the IMS task import. It covers the TjBmService trial over a
 * batch and each CalculateSlVm case, with leftovers chained from one call to the next. It also
 * checks that CreateVm fills the parameters from a task and the bmmInfo and bmWidth tables, or
 * adds a warning for each value it cannot fill. Database tests begin with TestDb.Fresh, and every
 * expected number can be traced by hand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Welrivex.Db;
using Com.Welrivex.Device;
using Com.Welrivex.Service;
using Xunit;

namespace Com.Welrivex.Tests
{
    public class BoardTrialTests
    {
        [Fact]
        public void DoTj_SumsDiscardedRestsOverTheBatch()
        {
            // Traced with the CalculateSlVm rules at 5990 per product: product 1 keeps 1330,
            // product 2 starts from it and discards 220, and product 3 starts on a whole board and
            // keeps 1330. The batch loses 220 in total.
            var ok = new TjBmService(3, 6000, 2440).DoTj();
            Assert.True(ok.IsSuccess);
            Assert.Equal(2440, ok.BmmLength);
            Assert.Equal(220, ok.LostLength);

            // 5990 从 3000 的板上裁下，余 10 短于最小裁剪长度 100
            var failed = new TjBmService(1, 6000, 3000).DoTj();
            Assert.False(failed.IsSuccess);
            // The failure message carries both the rest length and the minimum length.
            Assert.Contains("10mm", failed.Msg);
            Assert.Contains("100mm", failed.Msg);
        }

        [Fact]
        public void CutRules_KeepDiscardExactEndAndErrors()
        {
            // The same vm is reused, so each case changes only what differs and can start from the
            // leftover the previous case wrote.
            var vm = new BmCutOpParamVm() { BmLength = 2440, BmProductLength = 5990, RemainMinLength = 500, BmMinCutLength = 100 };

            // 余料够长：留给下一产品
            var kept = BmCutOpHelper.Instance.CalculateSlVm(vm, false);
            // 2440+2440+1110 covers 5990, and the 1330 cut off is at least 500, so it is kept.
            Assert.Equal(new[] { 2440, 2440, 1110 }, kept.Select(x => x.SlLength));
            Assert.Equal(new[] { 0, 0, 1330 }, kept.Select(x => x.CutLength));
            Assert.DoesNotContain(kept, x => x.LostFlag);
            Assert.Equal(1330, vm.CalculatedRemainLength);

            // 从余料开始，余料过短：丢弃
            vm.RemainLength = vm.CalculatedRemainLength;
            // 1330+2440=3770 leaves 2220 still needed; cutting it from a 2440 board leaves 220,
            // which is under 500 and is discarded.
            var lost = BmCutOpHelper.Instance.CalculateSlVm(vm, false);
            Assert.Equal(new[] { 1330, 2440, 2220 }, lost.Select(x => x.SlLength));
            Assert.Equal(220, lost[2].CutLength);
            Assert.True(lost[2].LostFlag);
            Assert.Equal(0, vm.CalculatedRemainLength);

            // 恰好在板端结束：无裁剪、无余料
            vm.RemainLength = 1000;
            vm.BmProductLength = 3440;
            // Presetting -1 proves that the method writes 0 itself, not that 0 was left over from
            // an earlier case.
            vm.CalculatedRemainLength = -1;
            var exact = BmCutOpHelper.Instance.CalculateSlVm(vm, false);
            Assert.Equal(new[] { 1000, 2440 }, exact.Select(x => x.SlLength));
            Assert.True(exact.All(x => x.CutLength == 0 && !x.LostFlag));
            Assert.Equal(0, vm.CalculatedRemainLength);

            // 余料短于最小裁剪长度
            vm.RemainLength = 0;
            vm.BmProductLength = 2400;
            // ThrowsAny is used because the method throws a plain Exception here and an
            // ArgumentException for invalid lengths.
            var ex = Assert.ThrowsAny<Exception>(() => BmCutOpHelper.Instance.CalculateSlVm(vm, false));
            Assert.Contains("40mm", ex.Message);

            // 长度不大于 0
            vm.BmProductLength = 0;
            // A zero product length is rejected before any piece is laid; a zero board length at
            // 1030 is rejected the same way.
            Assert.ThrowsAny<Exception>(() => BmCutOpHelper.Instance.CalculateSlVm(vm, false));
            vm.BmProductLength = 2000;
            vm.BmLength = 0;
            Assert.ThrowsAny<Exception>(() => BmCutOpHelper.Instance.CalculateSlVm(vm, false));
        }

        private static ImsTask Task(string bottom, string top, double density)
        {
            return new ImsTask()
            {
                length = 6000, width1 = 1150, thickness = 50, rockWoolDensity = density, planQty = 5, completedQty = 2,
                hasMaleGroove = 1, centerReinforcementQty = 2, bottomGlassMagnesium = bottom, topGlassMagnesium = top
            };
        }

        [Fact]
        public void CreateVm_FillsParametersFromTaskAndTables()
        {
            var db = TestDb.Fresh();
            // 3050 丢 330，3000 试算失败，2440 丢 220，6490 不丢但已禁用
            db.Execute("insert into bmmInfo(length,height,useFlag) values (3050,5,0),(3000,5,0),(2440,5,0),(6490,5,1)");
            // The state-1 rule is skipped. Width 1150 falls in [900,1150] and in [1000,1200], and
            // the expected 1220 shows that the first valid rule in id order wins.
            db.Execute("insert into bmWidth(minWidth,maxWidth,bmWidth,state) values (1000,1200,1300,1),(900,1150,1220,0),(1000,1200,1250,0)");
            var warnings = new List<string>();

            var vm = new ImsTaskImportService().CreateVm(Task("5mm", "无", 120), warnings);

            Assert.Empty(warnings);
            // ProductCount comes out as planQty minus completedQty, 5-2=3.
            Assert.Equal(new[] { 6000, 1150, 50, 3, 1 }, new[] { vm.ProductLength, vm.ProductWidth, vm.ProductHeight, vm.ProductCount, vm.MaleFlag });
            Assert.True(vm.UseBBm);
            Assert.False(vm.UseTBm);
            Assert.Equal(new[] { "5", "1220", "2440" }, new[] { vm.BBmHeight, vm.BBmWidth, vm.BBmLength });
            // A top of "无" turns the face board off and leaves its values at "0".
            Assert.Equal(new[] { "0", "0", "0" }, new[] { vm.TBmHeight, vm.TBmWidth, vm.TBmLength });
            Assert.True(vm.UseYm);
            Assert.Equal(new[] { "120", "1", "1", "1200", "95", "43.8" }, new[] { vm.Ym1, vm.Ym2, vm.Ym3, vm.YmLength, vm.YmWidth, vm.YmHeight });
        }

        [Fact]
        public void CreateVm_WarnsForWhatIsLeftToFillByHand()
        {
            var db = TestDb.Fresh();
            var warnings = new List<string>();
            // Empty bottom text, a top with no thickness, density -1 and empty tables each raise
            // their own warning. The warnings are matched by text, not by order.
            var vm = new ImsTaskImportService().CreateVm(Task("", "玻镁", -1), warnings);

            Assert.False(vm.UseBBm);
            Assert.True(vm.UseTBm);
            // The face board is on, but with no board lengths to try, its length stays "0".
            Assert.Equal("0", vm.TBmLength);
            Assert.Contains(warnings, x => x.StartsWith("底玻镁信息未知"));
            Assert.Contains(warnings, x => x.Contains("未写厚度"));
            Assert.Contains(warnings, x => x.StartsWith("未配置玻镁板宽度规则"));
            Assert.Contains(warnings, x => x.StartsWith("未配置玻镁板整板信息"));
            Assert.Contains(warnings, x => x.StartsWith("IMS 未返回岩棉容重"));
            Assert.Equal("", vm.Ym1);

            db.Execute("insert into bmmInfo(length,height,useFlag) values (3000,5,0)");
            // A rule for [200,300] cannot match width 1150, and a single 3000 board fails the
            // trial, leaving a 10 rest as in the DoTj case.
            db.Execute("insert into bmWidth(minWidth,maxWidth,bmWidth,state) values (200,300,400,0)");
            warnings.Clear();
            vm = new ImsTaskImportService().CreateVm(Task("5", "5", 100), warnings);

            Assert.Contains(warnings, x => x.Contains("未匹配玻镁板宽度规则"));
            Assert.Contains(warnings, x => x.StartsWith("玻镁板长度推荐计算失败"));
            Assert.Equal(new[] { "0", "0", "0", "0" }, new[] { vm.BBmWidth, vm.BBmLength, vm.TBmWidth, vm.TBmLength });
        }
    }
}
