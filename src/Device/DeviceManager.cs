/*
 * One shared instance owns the PlcStub and the Main and Batch device objects. Node reads and
 * writes go through its methods, which pass the node id and value on unchanged, except that arrays
 * are copied.
 */
using System;

namespace Com.Welrivex.Device
{
    /// <summary>
    /// 设备管理：读写产线控制器节点（此处为 stubs/ 中的控制器替身）
    /// </summary>
    public class DeviceManager
    {
        public static readonly DeviceManager Instance = new DeviceManager();

        private PlcStub _plc = new PlcStub();

        //正式生产设备
        public MainDevice Main { get; private set; }

        //生产批次出板跟踪
        public ProdBatch Batch { get; private set; }

        /// <summary>
        /// The private constructor leaves Instance as the only way to get a DeviceManager.
        /// </summary>
        private DeviceManager()
        {
            Main = new MainDevice();
            Batch = new ProdBatch();
        }

        public void WriteItemValue(string item, object value)
        {
            _plc.Write(item, value);
        }

        public void WriteItemValueArray(string item, Int16[] values)
        {
            // Clone stores a copy, so later changes to the caller's array do not alter the stored
            // value.
            _plc.Write(item, (Int16[])values.Clone());
        }

        public object ReadItemValue(string item)
        {
            // A node that was never written reads as int 0, not as null.
            return _plc.Read(item);
        }
    }
}
