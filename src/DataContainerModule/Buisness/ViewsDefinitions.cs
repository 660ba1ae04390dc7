/*
 * Byte-backed screen identifiers numbered from zero in declared order, with PatientListView as
 * zero.
 */
namespace DataCotainerModule.Buisness
{
    public enum ViewsDefinition : byte
    {
        PatientListView,
        NewPatientView,
        SettingsView,
        EditPatientView,
        DownloadDataView,
        ChartsView,
        ReportsView
    }
}
