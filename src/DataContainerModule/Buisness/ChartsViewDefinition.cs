/*
 * Byte-backed chart kinds that ViewsChartsControl.SelectedChart switches between.
 */
namespace DataCotainerModule.Buisness
{
    public enum ChartsViewDefinition : byte
    {
        LineChart, DayChart, WeekChart
    }
}
