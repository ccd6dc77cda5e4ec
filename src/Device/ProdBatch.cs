/*
 * A timer reads P02 once a second and passes it to UpdateRunningCompleteQty, so the counts of
 * running batches follow the controller upward.
 */
using System;
using System.Threading;
using Com.Common;
using Com.Welrivex.Db;

namespace Com.Welrivex.Device
{
    /// <summary>
    /// 生产批次出板跟踪：每秒读取控制器出板数量 P02，刷新生产中批次的出板数量
    /// </summary>
    public class ProdBatch
    {
        private Timer _timer;

        public void StartQtyTracking()
        {
            // Stopping first means calling Start twice leaves only one timer writing.
            StopQtyTracking();
            _timer = new Timer(Tick, null, 1000, 1000);
        }

        public void StopQtyTracking()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }

        private void Tick(object state)
        {
            try
            {
                DbManager.Batch.UpdateRunningCompleteQty(DeviceManager.Instance.Main.DbQty.P02);
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so one failed read or update does not stop the
                // following ticks.
                LogHelper.Error("跟踪出板数量异常，" + ex.Message);
            }
        }
    }
}
