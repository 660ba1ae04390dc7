using DataCotainerModule.Buisness;
using DbXmlAccess;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GlobalSettingsModule.Model
{
    class InportModel
    {
        IDbXmlConnection dbConnection;
        public List<ItemPatientExpInp> PatientList{get;set; }

        public InportModel()
        {
            dbConnection = ServiceLocator.Current.GetInstance<IDbXmlConnection>();
        }

        public void GetPatientList(string path)
        {
            PatientList = new List<ItemPatientExpInp>();
            var ItemPatients =
                (from p in dbConnection.GetPatientsList(path)
                 orderby p.Nazwisko , p.Imie
                 select p);
            foreach(Patient p in ItemPatients)
            {
                PatientList.Add(new ItemPatientExpInp(p.IdPatient, String.Format("{0} {1}", p.Imie, p.Nazwisko), p.Pesel, false));
            }
        }

        public bool InportChangedPatients(List<ItemPatientExpInp> patients)
        {
            if(patients.Any())
            {
                Patient patient = new Patient();
                foreach(ItemPatientExpInp item in patients)
                {
                    patient = dbConnection.GetItemPationet(item.IdPatient);
                    var measurements = dbConnection.GetMeasurements(patient);
                    dbConnection.AddNewPatient(patient);
                    patient.IdPatient = dbConnection.GetIdPatient(patient.Imie, patient.Nazwisko, patient.Pesel);
                    if(measurements.Any())
                    {
                        dbConnection.SetMeasurements(measurements, patient);
                    }
                }
            }
            return true;
        }
    }
}
