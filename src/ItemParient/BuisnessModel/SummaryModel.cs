/*
 * Saves the patient held in ItemPatientModel.TempPatient, adding it when its id is zero and
 * otherwise updating it.
 */
using DbXmlAccess;
using CommonServiceLocator;
using DataCotainerModule;

namespace ItemParient.BuisnessModel
{
    class SummaryModel
    {
       public IDataContainer dataContainer;
       private IDbXmlConnection dbAccess;

       public SummaryModel()
        {
            dataContainer = ServiceLocator.Current.GetInstance<IDataContainer>();
            dbAccess = ServiceLocator.Current.GetInstance<IDbXmlConnection>();
        }

       public void SavePatient()
        {
            // Requires SetTempPatient to have run first, since TempPatient is null otherwise.
            if (ItemPatientModel.TempPatient.IdPatient == 0)
                dbAccess.AddNewPatient(ItemPatientModel.TempPatient);
            else
            {
                dbAccess.UpdatePatient(ItemPatientModel.TempPatient);
                // Only edits refresh the container's current patient from the database.
                new ItemPatientModel().SetUpdatatParientData(ItemPatientModel.TempPatient.IdPatient);
            }
        }
    }
}
