/*
 * Lays boards end to end under one product until the needed length is covered. The previous
 * product's leftover goes first, then whole boards, and the board that would pass the end is cut.
 * The cut-off piece becomes the next leftover or is discarded. Results come back as the returned
 * strip list and as vm.CalculatedRemainLength, which the caller can feed into RemainLength for the
 * next product.
 */
using System;
using System.Collections.Generic;
using Com.Welrivex.Service;

namespace Com.Welrivex.Device
{
    /// <summary>
    /// 玻镁板裁剪计算
    /// </summary>
    public class BmCutOpHelper
    {
        public static readonly BmCutOpHelper Instance = new BmCutOpHelper();

        /// <summary>
        /// 计算一个产品的条料：先铺余料（无余料时铺整板），再依次铺整板，
        /// 超出产品所需的一段裁下，余料够长则留给下一产品，否则丢弃
        /// </summary>
        /// <param name="vm">裁剪参数，计算后写入 CalculatedRemainLength</param>
        /// <param name="calcCap">是否计算吸盘，现无调用方传 true，不作处理</param>
        public List<SlVm> CalculateSlVm(BmCutOpParamVm vm, bool calcCap)
        {
            if (vm.BmLength <= 0 || vm.BmProductLength <= 0)
            {
                throw new ArgumentException(string.Format("整板长度 {0}mm 或产品长度 {1}mm 无效", vm.BmLength, vm.BmProductLength));
            }

            List<SlVm> list = new List<SlVm>();
            int need = vm.BmProductLength;
            // A RemainLength of 0 or less counts as no leftover, so laying starts with a whole
            // board.
            int piece = vm.RemainLength > 0 ? vm.RemainLength : vm.BmLength;
            // Pieces that fit are laid whole. With board 2440 and need 5990, two boards go down
            // and need falls to 1110.
            while (piece <= need)
            {
                //整段铺设
                list.Add(new SlVm() { SlLength = piece, CutLength = 0, LostFlag = false });
                need -= piece;
                // Ending exactly on a board end leaves nothing over: leftover 1000 plus one 2440
                // board fills a need of 3440.
                if (need == 0)
                {
                    vm.CalculatedRemainLength = 0;
                    return list;
                }
                piece = vm.BmLength;
            }

            //裁剪
            int rest = piece - need;
            // rest is the part cut off the last piece, for example 2440-1110=1330. A rest below
            // BmMinCutLength throws: a need of 2400 on a 2440 board leaves 40, which is under 100.
            if (rest < vm.BmMinCutLength)
            {
                throw new Exception(string.Format("余料长度 {0}mm 小于最小裁剪长度 {1}mm", rest, vm.BmMinCutLength));
            }
            // A rest of 1330 meets a RemainMinLength of 500 and is kept. Starting from that 1330,
            // a need of 5990 leaves a rest of 220, which is discarded, so the remain becomes 0.
            bool lost = rest < vm.RemainMinLength;
            list.Add(new SlVm() { SlLength = need, CutLength = rest, LostFlag = lost });
            vm.CalculatedRemainLength = lost ? 0 : rest;
            return list;
        }
    }
}
