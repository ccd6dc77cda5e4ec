/*
 * Row shape of the batch table as Dapper reads it, plus GetContent, which turns the JSON in
 * Content back into a BatchContent. The example and the tests write Content by serializing a
 * BatchContent, so the property names on both sides must stay matched.
 */
using System.Text.Json;

namespace Com.Welrivex.Db
{
    /// <summary>
    /// 生产批次
    /// </summary>
    public class Batch
    {
        public long Id { get; set; }

        //排产任务id
        public long ImstaskId { get; set; }

        //玻璃钢数量
        public int ProductCount { get; set; }

        //公槽
        public int MaleFlag { get; set; }

        //玻璃钢长度
        public int ProductLength { get; set; }

        //玻璃钢宽度
        public int ProductWidth { get; set; }

        //玻璃钢高度
        public int ProductHeight { get; set; }

        //出板数量
        public int CompleteQty { get; set; }

        //批次参数 JSON
        public string Content { get; set; }

        /// <summary>
        /// 解析批次参数，Content 为空时返回 null
        /// </summary>
        public BatchContent GetContent()
        {
            if (string.IsNullOrEmpty(this.Content))
            {
                return null;
            }
            // Whitespace-only or malformed text gets past the empty check and makes Deserialize
            // throw JsonException.
            return JsonSerializer.Deserialize<BatchContent>(this.Content);
        }
    }
}
