/*
 * Plain four-value enum numbered from zero in declared order.
 */
namespace DataCotainerModule.Buisness
{
    public enum DiabetesType
    {
        Typ1,
        Typ2,
        Ciazawa,
        Posterydowa
    }
}
