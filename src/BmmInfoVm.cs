/*
 * List row for whole-board catalogue entries; in the query, a useFlag of 0 means enabled.
 */
namespace Com.Welrivex.Service
{
    public class BmmInfoVm
    {
        public long Id { get; set; }

        //长度
        public int Length { get; set; }

        //高度
        public int Height { get; set; }

        public string UseFlagName { get; set; }
    }
}
