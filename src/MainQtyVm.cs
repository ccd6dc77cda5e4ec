/*
 * One set of production parameters in the numeric types written to the device quantity block:
 * counts and flags as 16-bit integers, sizes as floats. MainQtyService builds it from a batch or
 * as all zeros, and casts Ym2 and Ym3 to Int16 when writing.
 */
using System;

namespace Com.Welrivex.Service
{
    public class MainQtyVm
    {
        //数量
        public Int16 ProductCount { get; set; }

        //公槽
        public Int16 Male { get; set; }

        //成品长度
        public float ProductLength { get; set; }

        //成品宽度
        public float ProductWidth { get; set; }

        //成品高度
        public float ProductHeight { get; set; }

        //底玻镁高度
        public float BbmHeight { get; set; }

        //面玻镁高度
        public float TbmHeight { get; set; }

        //面玻镁长度
        public float TbmLength { get; set; }

        //面玻镁宽度
        public float TbmWidth { get; set; }

        //补强高度
        public float YmHeight { get; set; }

        //补强长度
        public float YmLength { get; set; }

        //补强宽度
        public float YmWidth { get; set; }

        //补强容重比
        public float Ym1 { get; set; }

        //补强北
        public Int32 Ym2 { get; set; }

        //补强南
        public Int32 Ym3 { get; set; }
    }
}
