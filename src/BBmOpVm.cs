/*
 * Row view of one bottom-board transfer operation. QueryService.GetBBmOpList fills it from the
 * bbmOp or tbmOp table, depending on the station position. Only the settable fields come from
 * query columns. BmLength, StateStr, CutFlagStr and FinishLostFlagStr are worked out again on
 * every read. BmLength is strip length plus cut length: SlLength 2400 with CutLength 150 gives
 * 2550.
 */
namespace Com.Welrivex.Service
{
    /// <summary>
    /// 底玻镁操作记录视图模型
    /// </summary>
    public class BBmOpVm
    {
        public long Id { get; set; }

        //物理板材序号
        public int SerialNo { get; set; }

        //条料Id
        public int SlId { get; set; }

        //条料序号
        public int SlSequence { get; set; }

        //条料长度
        public int SlLength { get; set; }

        //总长度,计算属性
        public int BmLength { get { return this.SlLength + this.CutLength; } }

        //裁剪长度
        public int CutLength { get; set; }

        //是否丢弃１丢弃０不丢弃
        public int LostFlag { get; set; }

        //补偿长度
        public int CompentLength { get; set; }

        //底玻镁吸盘位置下标
        public int CapId { get; set; }

        //底玻镁吸盘使用数量
        public int CapCount { get; set; }

        //状态
        public int State { get; set; }

        public string CreateTime { get; set; }

        /// <summary>
        /// Puts the raw number in front of its meaning, so a state of -1 reads "-1-待抓板". Codes -1
        /// through 5 have labels.
        /// </summary>
        public string StateStr
        {
            get
            {
                if (this.State == -1)
                {
                    return string.Format("{0}-待抓板", this.State);
                }
                else if (this.State == 0)
                {
                    return string.Format("{0}-待送料", this.State);
                }
                else if (this.State == 1)
                {
                    return string.Format("{0}-送料中", this.State);
                }
                else if (this.State == 2)
                {
                    return string.Format("{0}-送料完成", this.State);
                }
                else if (this.State == 3)
                {
                    return string.Format("{0}-抓取中", this.State);
                }
                else if (this.State == 4)
                {
                    return string.Format("{0}-抓取完成", this.State);
                }
                else if (this.State == 5)
                {
                    return string.Format("{0}-放料完成", this.State);
                }

                // Any state outside -1..5 lands here, so 7 gives "7-未知" and the raw number stays
                // visible.
                return string.Format("{0}-未知", this.State);

            }
        }

        /// <summary>
        /// Depends only on CutLength: any positive value counts as cut, and zero or a negative
        /// value counts as not cut.
        /// </summary>
        public string CutFlagStr{
            get
            {
                if (this.CutLength > 0)
                {
                    return "裁剪";
                }
                return "不裁剪";
            }
        }

        /// <summary>
        /// Only a LostFlag of exactly 1 means discarded; 0 and every other value show the
        /// not-discarded text.
        /// </summary>
        public string FinishLostFlagStr
        {
            get
            {
                if (this.LostFlag == 1)
                {
                    return "丢弃";
                }
                return "不丢弃";
            }
        }



    }
}
