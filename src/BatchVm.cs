/*
 * Read-only list row for production batches, filled by QueryService.GetBatchList. The flag and
 * state fields hold display text made by CASE expressions in that SQL, not the raw codes. The
 * numeric meanings in the field comments therefore describe the database columns. In that SQL, any
 * state other than 0 or 1 is labelled complete.
 */
namespace Com.Welrivex.Service
{
    public class BatchVm
    {
        public long Id { get; set; }

        //底玻镁板列表id
        public long BmmId { get; set; }

        //玻璃钢长度
        public int ProductLength { get; set; }

        //玻璃钢宽度
        public int ProductWidth { get; set; }

        //玻璃钢高度/厚度
        public int ProductHeight { get; set; }

        //玻璃钢数量
        public int ProductCount { get; set; }

        //底玻镁板长度
        public int BmLength { get; set; }

        //底玻镁板宽度
        public int BmWidth { get; set; }

        //底玻镁板
        public int BmHeight { get; set; }

        //公槽0=凹边框，其他=凸边框
        public string MaleFlagName { get; set; }

        //底玻镁1启用0不启用
        public string UseBbmFlagName { get; set; }

        //岩棉1启用0不启用
        public string UseYmFlagName { get; set; }

        //面玻镁1启用0不启用
        public string UseTBmFlagName { get; set; }

        //战地玻璃钢1启用0不启用
        public string UseTopFlagName { get; set; }

        //0待生产1生产中9完成
        public string StateName { get; set; }

        public string CreateTime { get; set; }
    }
}
