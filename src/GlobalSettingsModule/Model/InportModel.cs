/*
 * Reads patients from a separate database at a chosen path and copies them, with their
 * measurements, into the database the connection currently uses. GetPatientList must run first,
 * because it stores the path that InportChangedPatients later uses to read each selected patient
 * and its measurements. The list it builds is sorted by surname, then first name, and every entry
 * starts unchecked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataCotainerModule.Buisness;
using DbXmlAccess;
using CommonServiceLocator;
using System.Windows.Controls;

namespace GlobalSettingsModule.Model
{
    class InportModel
    {
        /// <summary>
        /// Resolved from the service locator on every access rather than cached in a field.
        /// </summary>
        IDbXmlConnection dbConnection { get { return ServiceLocator.Current.GetInstance<IDbXmlConnection>(); } }
        string path;

        public List<ItemPatientExpInp> PatientList
        {
            get;
            set;
        }

        public InportModel()
        {
            
        }

        public void GetPatientList(string path)
        {
            this.path = path;
            PatientList = new List<ItemPatientExpInp>();

            foreach(Patient p in dbConnection.GetPatientsList(path).OrderBy(s=>s.Nazwisko).ThenBy(s=>s.Imie))
            {
                PatientList.Add(new ItemPatientExpInp(p.IdPatient, string.Format("{0} {1}", p.Imie, p.Nazwisko), p.Pesel, false));
            }

        }

        public bool InportChangedPatients(List<ItemPatientExpInp> patientsList)
        {
            bool result = false;

            try
            {
                foreach(ItemPatientExpInp p in patientsList)
                {
                    Patient patient = dbConnection.GetItemPationet(p.IdPatient, path);
                    List<GlucoseData> measurements = dbConnection.GetMeasurements(patient, path);

                    // A patient is matched by first name, surname and Pesel; zero means no match,
                    // so the patient is added and then looked up again to get the new id.
                    int idPatient = dbConnection.GetIdPatient(patient.Imie, patient.Nazwisko, patient.Pesel);
                    if(idPatient == 0)
                    {
                        dbConnection.AddNewPatient(patient);
                        idPatient = dbConnection.GetIdPatient(patient.Imie, patient.Nazwisko, patient.Pesel);
                    }

                    // The id read from the source is replaced by the destination id, so the
                    // measurements written next attach to the destination record.
                    patient.IdPatient = idPatient;

                    if(measurements.Any())
                    {
                        dbConnection.SetMeasurements(measurements, patient);
                    }

                }

                result = true;

            }
            catch (Exception exc)
            {
                result = false;
                // The exception goes on to the caller, so false is never returned; patients
                // processed before the failure stay imported.
                throw exc;
            }

            return result;          
        }
    }
}
