using System;
using System.Collections.Concurrent;

namespace Com.Welrivex.Device
{
    /// <summary>
    /// 替身：产线控制器（PLC，经 OPC UA 节点 id 读写）。本环境无 OPC UA 包，
    /// 这里按节点 id 保存最后写入的值，读取时返回该值，未写入的节点读为 0。
    /// </summary>
    public class PlcStub
    {
        private ConcurrentDictionary<string, object> _values = new ConcurrentDictionary<string, object>();

        public void Write(string nodeId, object value)
        {
            _values[nodeId] = value;
        }

        public object Read(string nodeId)
        {
            object value;
            if (_values.TryGetValue(nodeId, out value))
            {
                return value;
            }
            return 0;
        }
    }
}
