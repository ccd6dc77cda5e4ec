/*
 * Maps named fields of the controller's DB_Qty area onto node ids and reads or writes them through
 * DeviceManager. P02, the output count, can only be read, and P10_0 can only be written. Each
 * other field has a SetPxx method taking Int16 or float. The value is passed on boxed in that
 * type, and the tests compare node contents by exact type.
 */
using System;

namespace Com.Welrivex.Device
{
    /// <summary>
    /// 控制器数量数据区 DB_Qty，每个字段对应节点 ns=3;s="DB_Qty"."Pxx"
    /// </summary>
    public class DbQty
    {
        private static string Item(string name)
        {
            return string.Format("ns=3;s=\"DB_Qty\".\"{0}\"", name);
        }

        private static void Write(string name, object value)
        {
            DeviceManager.Instance.WriteItemValue(Item(name), value);
        }

        //出板数量
        public Int16 P02
        {
            // Convert.ToInt16 accepts any numeric type the node returns; a value outside the Int16
            // range throws OverflowException.
            get { return Convert.ToInt16(DeviceManager.Instance.ReadItemValue(Item("P02"))); }
        }

        //任务开始/结束信号
        public bool P10_0
        {
            set { Write("P10_0", value); }
        }

        //数量
        public void SetP01(Int16 value) { Write("P01", value); }

        //公槽
        public void SetP28(Int16 value) { Write("P28", value); }

        //成品长度
        public void SetP29(float value) { Write("P29", value); }

        //成品宽度
        public void SetP30(float value) { Write("P30", value); }

        //成品高度
        public void SetP31(float value) { Write("P31", value); }

        //底玻镁高度
        public void SetP36(float value) { Write("P36", value); }

        //面玻镁高度
        public void SetP37(float value) { Write("P37", value); }

        //面玻镁长度
        public void SetP38(float value) { Write("P38", value); }

        //面玻镁宽度
        public void SetP39(float value) { Write("P39", value); }

        //岩棉长度
        public void SetP44(float value) { Write("P44", value); }

        //岩棉宽度
        public void SetP45(float value) { Write("P45", value); }

        //岩棉高度
        public void SetP46(float value) { Write("P46", value); }
    }
}
