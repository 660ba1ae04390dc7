/*
 * Two-value enum; Male is zero, so a new Patient's Plec defaults to Male.
 */
namespace DataCotainerModule.Buisness
{
    public enum Sex
    {
        Male, Female
    }
}
