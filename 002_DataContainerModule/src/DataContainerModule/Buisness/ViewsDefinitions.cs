namespace DataCotainerModule.Buisness
{
    public enum ViewsDefinition : byte
    {
        PatientsList,
        NewPatient,
        Konfiuration,
        EditPatient,
        GetData,
        Results,
        Reports
    }
}
