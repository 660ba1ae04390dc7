/*
 * Plain holder for measurement counts and integer summary values; nothing here computes them.
 */
namespace DataCotainerModule.Buisness
{
    public class StatisticData
    {
        public int NumberOfSamples { get; set; }
        public int InTheFieldCount {get; set;}
        public int AboveTheRangeCount { get; set; }
        public int BelowTheRangeCount {get; set;}
        public int HipoglycaemiaCount { get; set; }
        public int AvargeValue { get; set; }
        public int MinValue { get; set; }
        public int MaxValue { get; set; }
    }
}
