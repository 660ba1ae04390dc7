/*
 * Export side of patient transfer. GetPatientList fills PatientsList with checkable entries for
 * every patient in the current database. ExportChangetPatients copies the chosen patients and
 * their measurements into a newly created XML file. Callers pick entries from PatientsList and
 * pass them back to the export.
 */
using DataCotainerModule.Buisness;
using DbXmlAccess;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GlobalSettingsModule.Model
{
    class ExportModel
    {
        IDbXmlConnection dbConnection { get { return ServiceLocator.Current.GetInstance<IDbXmlConnection>(); } }

        public List<ItemPatientExpInp> PatientsList { get;set; }

        public ExportModel()
        {
        }

        public void GetPatientList()
        {
            // Rebuilt from scratch on each call. Entries are sorted by Nazwisko then Imie,
            // labelled "Imie Nazwisko", and start unchecked.
            PatientsList = new List<ItemPatientExpInp>();
           var Items =
                (from p in dbConnection.GetPatientsList()
                 orderby p.Nazwisko, p.Imie
                 select p);

            foreach (Patient p in Items)
            {
                PatientsList.Add(new ItemPatientExpInp(p.IdPatient, String.Format("{0} {1}", p.Imie, p.Nazwisko), p.Pesel, false));
            }
        }

        public bool ExportChangetPatients(string path, List<ItemPatientExpInp> patientsList)
        {
            // The target file is created even when the list is empty, so an empty export still
            // leaves a file behind.
            dbConnection.CreateXmlFile(path);
            if(patientsList.Any())
            {
                foreach(ItemPatientExpInp item in patientsList)
                {
                    Patient patient = new Patient();
                    // The patient and its measurements are read through calls that take no path,
                    // then written into the file at path.
                    patient = dbConnection.GetItemPationet(item.IdPatient);
                    var Measurements = dbConnection.GetMeasurements(patient);
                    dbConnection.AddNewPatient(patient, path);
                    //нужно получить Id нового добавленного пациента
                    patient.IdPatient = dbConnection.GetIdPatient(patient.Imie, patient.Nazwisko, patient.Pesel, path);
                    // Measurements are attached using the id the patient received in the new file,
                    // not its id in the source database.
                    if(Measurements.Any())
                    {
                        dbConnection.SetMeasurements(Measurements, patient, path);
                    }
                }
            }
            // Returns true whenever it finishes; failures reach the caller only as exceptions.
            return true;

        }

    }
}
