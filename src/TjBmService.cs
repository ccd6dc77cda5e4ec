/*
 * Simulates cutting a given number of products from whole boards of one length and reports the
 * total discarded length. ImsTaskImportService compares these totals across catalogue boards. DoTj
 * runs the shared cut helper once per product, carrying the leftover from each step into the next,
 * and adds up the cut length of strips marked lost. Any exception becomes an unsuccessful result
 * with a message instead of being thrown.
 */
using Com.Welrivex.Db;
using Com.Welrivex.Device;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Com.Welrivex.Service
{
    public class TjBmService
    {
        private int _productCount;

        private int _productLength;

        private int _bmLength;

        public TjBmService(int productCount, int productLength, int bmLength)
        {
            _productCount = productCount;
            _productLength = productLength;
            _bmLength = bmLength;
        }

        public TjResult DoTj()
        {
            int count = _productCount;
            TjResult result = new TjResult();
            try
            {
                // Each product targets ProductInterval less than its nominal length, so 6000 with
                // an interval of 20 targets 5980. The remainder starts at 0.
                BmCutOpParamVm paramVm = new BmCutOpParamVm()
                {
                    BmLength = _bmLength,
                    BmProductLength = _productLength - SysParam.ProductInterval,
                    RemainLength = 0,
                    RemainMinLength = SysParam.RemainBmmMinLength,
                    BmMinCutLength = SysParam.BBmCutMinLength,
                    CapMaxLength = SysParam.BBmCapMaxLength,
                    CompentCapFirstMaxLength = SysParam.CompentCapFirstMaxLength,
                };

                List<SlVm> results = new List<SlVm>();
                // A count of 0 or less skips the loop and still succeeds with zero waste.
                while (count > 0)
                {
                    results.AddRange(BmCutOpHelper.Instance.CalculateSlVm(paramVm, false));
                    // The leftover from this step becomes the next step's starting remainder, so
                    // waste adds up across the whole run rather than per product.
                    paramVm.RemainLength = paramVm.CalculatedRemainLength;
                    --count;
                }
                result.BmmLength = _bmLength;
                // Only strips with LostFlag set count, so lost strips of 300 and 150 give a
                // LostLength of 450.
                result.LostLength = results.Where(x => x.LostFlag).Select(x => x.CutLength).Sum();
                result.IsSuccess = true;
            }
            catch (Exception exp)
            {
                result.IsSuccess = false;
                result.Msg = "推荐计算异常，" + exp.Message;
            }
            return result;
        }
    }

    /// <summary>
    /// 推荐计算结果
    /// </summary>
    public class TjResult
    {
        public int Index { get; set; }

        /// <summary>
        /// 玻镁板长度
        /// </summary>
        public int BmmLength { get; set;}

        /// <summary>
        /// 玻镁板丢料长度
        /// </summary>
        public int LostLength { get; set; }

        /// <summary>
        /// 是否成功
        /// </summary>
        public bool IsSuccess { get; set; }

        public string Msg { get; set; }
    }
}
