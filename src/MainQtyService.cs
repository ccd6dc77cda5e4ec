/*
 * Runs the start and end of a production batch on the main device. Begin writes the batch
 * parameters into the device quantity block, zeroes the stored output count, marks the batch
 * started and starts tracking. End copies the device count into the batch, stops tracking, writes
 * an all-zero parameter set, marks the batch ended, adds the count to the linked task and deletes
 * history. The batch's CompleteQty carries the count between these steps.
 */
using Com.Common;
using Com.Welrivex.Db;
using Com.Welrivex.Device;
using System;

namespace Com.Welrivex.Service
{
    public class MainQtyService
    {
        /// <summary>
        /// Identifiers of device items written directly through DeviceManager. By their use below,
        /// they take the rock-wool density, the two reinforcement channel values, and the
        /// write-task trigger.
        /// </summary>
        const string txt_Ym1_Item = "ns=3;s=\"DB_CommFromPC\".\"WriteDownDataReserved_5\"";
        const string txt_Ym_Item = "ns=3;s=\"DB_CommFromPC\".\"RWReinforceChannel\"";
        const string txt_WriteTask_Item = "ns=3;s=\"DB_CommFromPC\".\"bReserved_26\"";

        public void Begin(Batch b)
        {
            DeviceManager.Instance.Main.DbQty.P10_0 = true;
            SetMainQty(b);

            // Zeroes the in-memory and stored count for this run. A database failure is only
            // logged, so Begin still marks the batch started.
            ResetCompleteQty(b);

            DbManager.Batch.UpdateBegin(b.Id);
            StartQtyTracking();
        }

        public void End(Batch b)
        {
            // The device count is read first, before tracking stops and before ClearMainQty writes
            // zeros.
            SyncCompleteQty(b);
            StopQtyTracking();
            DeviceManager.Instance.Main.DbQty.P10_0 = true;
            ClearMainQty();
            DbManager.Batch.UpdateEnd(b.Id);
            // Runs after SyncCompleteQty so it sends the final count. Its errors are caught
            // inside, so history deletion still happens.
            WriteBackImsTask(b);
            DbManager.His.DeleteHis();
        }

        private void ResetCompleteQty(Batch b)
        {
            try
            {
                // The object is set first, so it reads 0 even if the database update throws.
                b.CompleteQty = 0;
                DbManager.Batch.UpdateCompleteQty(b.Id, 0);
            }
            catch (Exception ex)
            {
                LogHelper.Error("清零出板数量异常，" + ex.Message);
            }
        }

        private void StartQtyTracking()
        {
            // When there is no ProdBatch, tracking is skipped and Begin and End carry on without
            // it.
            ProdBatch prodBatch = DeviceManager.Instance.Batch;
            if (prodBatch != null)
            {
                prodBatch.StartQtyTracking();
            }
        }

        private void StopQtyTracking()
        {
            ProdBatch prodBatch = DeviceManager.Instance.Batch;
            if (prodBatch != null)
            {
                prodBatch.StopQtyTracking();
            }
        }

        private void WriteBackImsTask(Batch b)
        {
            try
            {
                // Batches with no linked task (id 0 or below) or with no output are not written
                // back.
                if (b == null || b.ImstaskId <= 0L)
                {
                    return;
                }
                if (b.CompleteQty <= 0)
                {
                    return;
                }
                if (!DbManager.ImsTask.AddCompletedQty(b.ImstaskId, b.CompleteQty, DateTime.Now.ToString()))
                {
                    LogHelper.Error(string.Format("完成生产回写排产任务失败，imstaskId:{0}，出板数量:{1}", b.ImstaskId, b.CompleteQty));
                }
                else
                {
                    LogHelper.Info(string.Format("完成生产回写排产任务，imstaskId:{0}，出板数量:{1}", b.ImstaskId, b.CompleteQty));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("完成生产回写排产任务异常，" + ex.Message);
            }
        }

        private void SyncCompleteQty(Batch b)
        {
            try
            {
                if (b == null)
                {
                    return;
                }
                // The count only goes up. A device value of 30 against a stored 35 leaves 35,
                // while 40 replaces it both in memory and in the database.
                Int16 plcQty = DeviceManager.Instance.Main.DbQty.P02;
                if (plcQty <= b.CompleteQty)
                {
                    return;
                }
                b.CompleteQty = plcQty;
                DbManager.Batch.UpdateCompleteQty(b.Id, plcQty);
            }
            catch (Exception ex)
            {
                LogHelper.Error("刷新出板数量异常，" + ex.Message);
            }
        }

        public void SetMainQty(Batch b)
        {
            setMainQty(CreateMainQtyVmByBatch(b), b);
        }

        public void ClearMainQty()
        {
            // Passes no batch, so setMainQty also zeroes the top-board items.
            MainQtyVm vm = new MainQtyVm()
            {
                ProductCount = 0,
                Male = 0,
                ProductHeight = 0,
                ProductLength = 0,
                ProductWidth = 0,
                BbmHeight = 0,
                TbmHeight = 0,
                TbmLength = 0,
                TbmWidth = 0,
                YmHeight = 0,
                YmLength = 0,
                YmWidth = 0,
                Ym1 = 0,
                Ym2 = 0,
                Ym3 = 0
            };
            setMainQty(vm, null);
        }

        /// <summary>
        /// 设置正式生产数量到数据区
        /// </summary>
        /// <param name="vm"></param>
        /// <param name="b">b</param>
        private void setMainQty(MainQtyVm vm, Batch b = null)
        {
            // Sizes go through the quantity block setters, while density and channels are written
            // as separate device items.
            var qty = DeviceManager.Instance.Main.DbQty;

            qty.SetP01(vm.ProductCount);
            qty.SetP28(vm.Male);
            qty.SetP29(vm.ProductLength);
            qty.SetP30(vm.ProductWidth);
            qty.SetP31(vm.ProductHeight);

            //底玻镁高
            qty.SetP36(vm.BbmHeight);

            // P37 to P39 receive the top board height, length and width. They get zeros when there
            // is no batch, or when the content's UseTBmFlag is not 1.
            if (b == null)
            {
                qty.SetP37(0);
                qty.SetP38(0);
                qty.SetP39(0);
            }
            else
            {
                var content = b.GetContent();

                //面玻镁
                if (content != null && content.UseTBmFlag == 1)
                {
                    qty.SetP37(vm.TbmHeight);
                    qty.SetP38(vm.TbmLength);
                    qty.SetP39(vm.TbmWidth);
                }
                else
                {
                    qty.SetP37(0);
                    qty.SetP38(0);
                    qty.SetP39(0);
                }
            }

            //岩棉
            qty.SetP44(vm.YmLength);
            qty.SetP45(vm.YmWidth);
            qty.SetP46(vm.YmHeight);

            //岩棉
            SetYm(vm.Ym1, new Int16[] { (Int16)vm.Ym2, (Int16)vm.Ym3 });

            // Set only after every value above has been written.
            DeviceManager.Instance.WriteItemValue(txt_WriteTask_Item, true);
        }

        /// <summary>
        /// GetContent must not return null here; unlike setMainQty, this method has no null check.
        /// </summary>
        private MainQtyVm CreateMainQtyVmByBatch(Batch b)
        {
            var content = b.GetContent();

            // TbmLength is the product length minus SysParam.ProductInterval, so 6000 with an
            // interval of 20 gives 5980, the same target TjBmService uses.
            return new MainQtyVm()
            {
                ProductCount = (Int16)b.ProductCount,
                Male = (Int16)b.MaleFlag,
                ProductLength = b.ProductLength,
                ProductWidth = b.ProductWidth,
                ProductHeight = b.ProductHeight,
                BbmHeight = (float)content.BBmHeight,
                TbmHeight = (float)content.TBmHeight,
                TbmLength = b.ProductLength - SysParam.ProductInterval,
                TbmWidth = (float)content.TBmWidth,
                YmHeight = (float)content.YmHeight,
                YmLength = (float)content.YmLength,
                YmWidth = (float)content.YmWidth,
                Ym1 = (float)content.Ym1,
                Ym2 = content.Ym2,
                Ym3 = content.Ym3,
            };
        }

        /// <summary>
        /// Density goes out as one float item, and the channels as a two-element Int16 array with
        /// north first.
        /// </summary>
        private void SetYm(float ym1, Int16[] ymArray)
        {
            //容重
            DeviceManager.Instance.WriteItemValue(txt_Ym1_Item, ym1);

            //数组
            DeviceManager.Instance.WriteItemValueArray(txt_Ym_Item, ymArray);
        }

    }
}
