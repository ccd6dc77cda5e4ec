/*
 * List row for truss production operation records, filled by QueryService.GetMainOpList; StateStr
 * turns the state code into display text.
 */
namespace Com.Welrivex.Service
{
    /// <summary>
    /// 桁架（正式生产）操作记录视图模型
    /// </summary>
    public class MainOpVm
    {
        public long Id { get; set; }

        //生产批次id
        public long BatchId { get; set; }

        //物理产品序号
        public int SerialNo { get; set; }

        //状态
        public int State { get; set; }

        public string CreateTime { get; set; }

        /// <summary>
        /// Only 0 and 1 have labels; any other code, such as 2, shows as "2-未知".
        /// </summary>
        public string StateStr
        {
            get
            {
                if (State == 0)
                {
                    return string.Format("{0}-未处理", this.State);
                }
                else if (State == 1)
                {
                    return string.Format("{0}-已处理", this.State);
                }
                return string.Format("{0}-未知", this.State);

            }
        }

    }
}
