/*
 * The four parts of the day that DataContainer assigns to each measurement by its hour.
 */
namespace DataCotainerModule.Buisness
{
    public enum DaysIntervals
    {
        Night,
        Morning,
        Afternoon,
        Evening,

    }
}
