/*
 * Turns a scheduling task record into the drawing-page parameters of ImsTaskImportVm. Instead of
 * failing, it adds warnings for values it cannot fill or has to assume. CreateVm copies rounded
 * sizes and the remaining quantity, then parses the bottom and top board text. Board width comes
 * from the width-range table. Board length comes from running TjBmService against each catalogue
 * board and keeping the one with the least waste. Width and length need the Use flags and product
 * values set first, and rock-wool height needs the parsed thicknesses, so the steps in CreateVm
 * must keep their order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Com.Welrivex.Db;
using Com.Common;

namespace Com.Welrivex.Service
{
    /// <summary>
    /// IMS任务转图纸页面参数服务
    /// </summary>
    public class ImsTaskImportService
    {
        /// <summary>
        /// 岩棉长度：固定 1200
        /// </summary>
        public const int DefaultYmLength = 1200;
        /// <summary>
        /// 岩棉宽度：固定 95
        /// </summary>
        public const int DefaultYmWidth = 95;

        /// <summary>
        /// 岩棉高度预留量：岩棉高度 = 成品厚度 - 底玻镁厚度 - 面玻镁厚度 - 1.2
        /// </summary>
        public const double YmHeightReserve = 1.2;

        /// <summary>
        /// 玻镁板字段中表示"无"的文本
        /// </summary>
        private const string NoMagnesiumText = "无";

        /// <summary>
        /// 将 IMS 任务转换为图纸页面参数
        /// </summary>
        public ImsTaskImportVm CreateVm(ImsTask task, List<string> warnings)
        {
            if (task == null) throw new ArgumentNullException("task");
            if (warnings == null) throw new ArgumentNullException("warnings");

            var vm = new ImsTaskImportVm();

            //成品尺寸：按整数毫米取整
            vm.ProductLength = (int)Math.Round(task.length);
            // Math.Round uses banker's rounding by default, so 1200.5 becomes 1200 and 1201.5
            // becomes 1202 before the int cast.
            vm.ProductWidth = (int)Math.Round(task.width1);
            vm.ProductHeight = (int)Math.Round(task.thickness);

            //数量：剩余数量，小于 0 时按 0 处理
            int remainCount = task.planQty - task.completedQty;
            // Plan minus completed, so 50 planned and 12 completed gives 38. Over-completion such
            // as 50 and 55 is clamped to 0, which then raises the no-quantity warning below.
            vm.ProductCount = remainCount < 0 ? 0 : remainCount;

            if (vm.ProductLength <= 0) warnings.Add("排产任务缺少板材长度");
            if (vm.ProductWidth <= 0) warnings.Add("排产任务缺少板材宽度");
            if (vm.ProductHeight <= 0) warnings.Add("排产任务缺少成品厚度");
            if (vm.ProductCount <= 0) warnings.Add("排产任务没有待生产数量");

            //公槽：hasMaleGroove 非 0 时 MaleFlag=1，否则 MaleFlag=0
            //若公槽信息未知（小于 0），按凸边框处理，并提示人工确认
            vm.MaleFlag = task.hasMaleGroove != 0 ? 1 : 0;
            // A negative value is nonzero, so the line above has already set MaleFlag to 1; this
            // line only reports that assumption.
            if (task.hasMaleGroove < 0) warnings.Add("公槽信息未知，边框按凸边框处理");

            //玻镁板：根据文本解析是否使用及厚度
            var bottom = ParseMagnesium(task.bottomGlassMagnesium, "底玻镁", warnings);
            var top = ParseMagnesium(task.topGlassMagnesium, "面玻镁", warnings);
            vm.UseBBm = bottom.Exists;
            vm.UseTBm = top.Exists;
            vm.UseTop = top.Exists;
            // An unknown thickness becomes the text "0" here, but the null stays in bottom and top
            // so CalcYmHeight can detect it.
            vm.BBmHeight = ThicknessText(bottom.Thickness);
            vm.TBmHeight = ThicknessText(top.Thickness);
            // Both fill steps read UseBBm, UseTBm, ProductWidth, ProductLength and ProductCount,
            // so they must run after those are set.
            FillBmWidth(vm, warnings);
            FillBmLength(vm, warnings);

            //岩棉：补强=1/2，且无边框补强、无穿管时使用
            bool ymReinforce = (task.centerReinforcementQty == 1 || task.centerReinforcementQty == 2);
            // Rock wool is on only when the centre count is 1 or 2, there is no border
            // reinforcement and there are no pipes. For example, count 2, border 0 and pipes 1
            // leaves UseYm false and adds the pipe warning.
            bool borderReinf = (task.borderReinforcementQty >= 1);
            bool pipeExist = (task.pipeCount >= 1);
            vm.UseYm = ymReinforce && !borderReinf && !pipeExist;
            // Counts above 2 fall to the else branch below and write 0 to both channels. Counts of
            // 0 or less do the same but without a warning.
            if (task.centerReinforcementQty > 2) warnings.Add(string.Format("补强数量 {0} 无对应通道规则，北/南补强通道号按 0 填写，请人工核对", task.centerReinforcementQty));
            if (ymReinforce && borderReinf) warnings.Add(string.Format("边框补强 {0} 处，按规则不启用岩棉支线", task.borderReinforcementQty));
            if (ymReinforce && pipeExist) warnings.Add(string.Format("穿管数量 {0}，按规则不启用岩棉支线", task.pipeCount));

            // A negative density means none was supplied and leaves Ym1 empty, which triggers the
            // manual-entry warning at the end. Otherwise at most two decimals are kept.
            vm.Ym1 = task.rockWoolDensity >= 0 ? task.rockWoolDensity.ToString("0.##") : string.Empty;
            if (task.centerReinforcementQty == 1)
            {
                //补强=1：北补强1，南补强0
                vm.Ym2 = "1";
                vm.Ym3 = "0";
            }
            else if (task.centerReinforcementQty == 2)
            {
                //补强=2：北补强1，南补强1
                vm.Ym2 = "1";
                vm.Ym3 = "1";
            }
            else
            {
                vm.Ym2 = "0";
                vm.Ym3 = "0";
            }

            vm.YmLength = DefaultYmLength.ToString();
            vm.YmWidth = DefaultYmWidth.ToString();
            vm.YmHeight = CalcYmHeight(vm, bottom, top, warnings);

            //岩棉容重可能未被 IMS 传入，此时需要用户手动填写
            if (string.IsNullOrEmpty(vm.Ym1)) warnings.Add("IMS 未返回岩棉容重，请人工填写容重比");

            return vm;
        }

        #region 玻镁板宽度

        /// <summary>
        /// 按产品宽度范围表自动填充底/面玻镁板宽度
        /// </summary>
        private void FillBmWidth(ImsTaskImportVm vm, List<string> warnings)
        {
            if (!vm.UseBBm && !vm.UseTBm) return;

            var ranges = DbManager.BmWidth.GetAll();
            if (ranges == null || ranges.Count == 0)
            {
                warnings.Add("未配置玻镁板宽度规则，玻镁板宽度请人工填写");
                return;
            }

            // Only rows with state 0 count, and both bounds are inclusive. When ranges overlap,
            // the first match in list order wins, so width 1150 takes the first row covering 1100
            // to 1200.
            var rule = ranges.Where(x => x.state == 0 && vm.ProductWidth >= x.minWidth && vm.ProductWidth <= x.maxWidth).FirstOrDefault();
            if (rule == null)
            {
                warnings.Add(string.Format("产品宽度 {0}mm 未匹配玻镁板宽度规则，请人工填写宽度", vm.ProductWidth));
                return;
            }

            var width = rule.bmWidth.ToString();
            if (vm.UseBBm) vm.BBmWidth = width;
            if (vm.UseTBm) vm.TBmWidth = width;
        }

        #endregion

        #region 玻镁板长度

        /// <summary>
        /// 用玻镁板长度优化推荐计算自动填充底/面玻镁板长度
        /// </summary>
        private void FillBmLength(ImsTaskImportVm vm, List<string> warnings)
        {
            if (!vm.UseBBm && !vm.UseTBm) return;

            var length = RecommendBmLength(vm.ProductCount, vm.ProductLength, warnings);
            if (string.IsNullOrEmpty(length)) return;

            if (vm.UseBBm) vm.BBmLength = length;
            if (vm.UseTBm) vm.TBmLength = length;
        }

        /// <summary>
        /// 遍历标准玻镁板整板信息，调用玻镁板长度优化计算，返回丢料长度最小的推荐长度
        /// </summary>
        private string RecommendBmLength(int count, int productLength, List<string> warnings)
        {
            // The remaining quantity can be clamped to 0 in CreateVm; such input stops here with a
            // warning, before any database read.
            if (count <= 0 || productLength <= 0)
            {
                warnings.Add("生产数量或板材长度无效，无法推荐玻镁板长度，请人工填写");
                return null;
            }

            List<BmmInfo> catalog;
            try
            {
                catalog = DbManager.BmmInfo.GetByList();
            }
            catch (Exception ex)
            {
                LogHelper.Error("读取玻镁板整板信息异常，" + ex.Message);
                warnings.Add("读取玻镁板整板信息失败，玻镁板长度请人工填写");
                return null;
            }

            if (catalog == null || catalog.Count == 0)
            {
                warnings.Add("未配置玻镁板整板信息，玻镁板长度请人工填写");
                return null;
            }

            TjResult best = null;
            foreach (var item in catalog)
            {
                // Each catalogue board is tried separately for the full remaining count. A failed
                // run is logged and skipped, so it does not end the search.
                var tjService = new TjBmService(count, productLength, item.Length);
                var tj = tjService.DoTj();
                if (!tj.IsSuccess)
                {
                    LogHelper.Error(string.Format("玻镁板长度推荐计算失败，整板长度 {0}mm，{1}", item.Length, tj.Msg));
                    continue;
                }
                // Strict less-than keeps the earlier board on ties, so with waste 300, 200 and 200
                // the second entry wins.
                if (best == null || tj.LostLength < best.LostLength)
                {
                    best = tj;
                }
            }

            if (best == null)
            {
                warnings.Add("玻镁板长度推荐计算失败，玻镁板长度请人工填写");
                return null;
            }

            // Returns the winning catalogue board length, not the product length. Boards of 2440
            // and 3000 with waste 500 and 180 give "3000".
            return best.BmmLength.ToString();
        }

        #endregion

        #region 岩棉参数

        /// <summary>
        /// 岩棉高度 = 成品厚度 - 底玻镁厚度 - 面玻镁厚度 - YmHeightReserve
        /// </summary>
        private string CalcYmHeight(ImsTaskImportVm vm, MagnesiumInfo bottom, MagnesiumInfo top, List<string> warnings)
        {
            //成品厚度缺失导致无法计算，岩棉高固定 0
            if (vm.ProductHeight <= 0)
            {
                warnings.Add("成品厚度未知，无法计算岩棉高，请人工填写");
                return "0";
            }
            //底/面玻镁板厚度未知时无法计算，岩棉高固定 0
            if (!bottom.Thickness.HasValue || !top.Thickness.HasValue)
            {
                warnings.Add("底/面玻镁板厚度未知，无法计算岩棉高，请人工填写");
                return "0";
            }

            // For example, thickness 100 with an 8 mm bottom and a 10 mm top gives 100 - 8 - 10 -
            // 1.2 = 80.8.
            double value = vm.ProductHeight - bottom.Thickness.Value - top.Thickness.Value - YmHeightReserve;
            value = Math.Round(value, 1);
            // A zero or negative result returns "0" with a warning instead of a negative height.
            // For example, thickness 18 with boards of 8 and 10 gives -1.2.
            if (value <= 0)
            {
                warnings.Add(string.Format("按成品厚度 {0}mm 计算出的岩棉高为 {1:0.##}mm，请人工核对", vm.ProductHeight, value));
                return "0";
            }
            return value.ToString("0.##");
        }

        #endregion

        #region 玻镁板文本解析

        /// <summary>
        /// 解析玻镁板字段，得到是否使用及厚度
        /// 包含数字 -> 使用且取第一个数字作为厚度；"无" -> 不使用；空 -> 未知
        /// </summary>
        private MagnesiumInfo ParseMagnesium(string text, string name, List<string> warnings)
        {
            var info = new MagnesiumInfo();
            // Blank text leaves Exists false and Thickness null. The board is treated as unused,
            // and rock-wool height cannot be computed.
            if (string.IsNullOrWhiteSpace(text))
            {
                warnings.Add(name + "信息未知（IMS 未提供），请人工确认是否使用");
                return info;
            }

            string value = text.Trim();
            double thickness;
            // Digits are checked before the none text, so "无 5mm" counts as a 5 mm board. Only
            // text with no digits reaches the check below.
            if (TryParseFirstNumber(value, out thickness))
            {
                info.Exists = true;
                info.Thickness = thickness;
                return info;
            }
            if (value.Contains(NoMagnesiumText))
            {
                info.Exists = false;
                info.Thickness = 0;
                return info;
            }

            //有文字但无厚度数字：板存在但厚度未知，需要人工维护厚度
            info.Exists = true;
            // Text with neither digits nor the none marker marks the board as used with a null
            // thickness. Its height then shows "0" and the rock-wool calculation is blocked.
            warnings.Add(name + "文本“" + value + "”未写厚度，请人工填写厚度");
            return info;
        }

        /// <summary>
        /// 从字符串中解析第一个数字
        /// </summary>
        private static bool TryParseFirstNumber(string text, out double value)
        {
            value = 0;
            // Takes the first run of digits with an optional decimal part, so "8.5mm" gives 8.5
            // and "-3" gives 3 because the minus sign is not matched. Invariant culture makes the
            // dot the decimal point.
            var match = Regex.Match(text, @"\d+(?:\.\d+)?");
            if (!match.Success) return false;
            return double.TryParse(match.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        private static string ThicknessText(double? thickness)
        {
            if (!thickness.HasValue) return "0";
            return thickness.Value.ToString("0.##");
        }

        #endregion

        /// <summary>
        /// 玻镁板解析结果
        /// </summary>
        private class MagnesiumInfo
        {
            /// <summary>
            /// 是否使用该玻镁板
            /// </summary>
            public bool Exists { get; set; }
            /// <summary>
            /// 厚度，未知时为 null
            /// </summary>
            public double? Thickness { get; set; }
        }
    }
}
