/*
 * Declares the operations for keeping patients and their glucose measurements in an XML database
 * file, and for backing up and restoring that file. Most operations come in pairs: one form works
 * on the current database file, the other on a file name passed in.
 */
using System.Collections.Generic;
using DataCotainerModule.Buisness;

namespace DbXmlAccess
{
    public interface IDbXmlConnection
    {
        bool AddNewPatient(Patient patient);
        bool AddNewPatient(Patient patient, string fileName);
        bool UpdatePatient(Patient patient);
        bool RemovePatient(Patient patient);
        List<Patient> GetPatientsList();
        List<Patient> GetPatientsList(string fileName);
        Patient GetItemPationet(int idPatient);
        Patient GetItemPationet(int idPatient, string fileName);
        /// <summary>
        /// The shown implementation skips measurements the patient already has stored with the same
        /// value and the same minute.
        /// </summary>
        bool SetMeasurements(List<GlucoseData> measurementList, Patient patient);
        bool SetMeasurements(List<GlucoseData> measurementList, Patient patient, string fileName);
        List<GlucoseData> GetMeasurements(Patient patient);
        List<GlucoseData> GetMeasurements(Patient patient, string fileName);
        void SetLastVisitDate(int idPatient, System.DateTime lastVisitDate);
        void SetGlucomertModel(int idPatient, string glucometrModel);
        void CreateXmlFile(string fileName);
        void ExecuteBaskupDataBase();
        string[] GetListBackupFiles();
        bool RestoreDataBase(string baseFileName);
        /// <summary>
        /// Returns 0 when no patient matches the name, last name and pesel together.
        /// </summary>
        int GetIdPatient(string name, string lastName, string pesel, string fileName);
        int GetIdPatient(string name, string lastName, string pesel);
    }
}
