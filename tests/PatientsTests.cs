/*
 * Tests the patient form, the day-interval view and the patient list by building their view models
 * directly on the database, configuration and IDataContainer that TestBase supplies. On the form,
 * Form navigates an ItemPatientViewModel with a query, the test sets fields, and NextCommand
 * validates them; on success it fills ItemPatientModel.TempPatient and navigates to the summary,
 * after which SummaryModel.SavePatient writes that temporary patient. Regions.Navigations records
 * each navigation as "region:view?query", so an empty list means the form refused to go on. The
 * day intervals are stored as four two-digit end hours for night, morning, afternoon and evening.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ConfigXmlAccess;
using DataCotainerModule;
using DataCotainerModule.Buisness;
using DbXmlAccess;
using ItemParient.BuisnessModel;
using ItemParient.Languages;
using ItemParient.ViewModels;
using Microsoft.Practices.Prism.Regions;
using PatientsListModule.ViewModels;
using Xunit;

namespace GlukoChek.Tests
{
    /// <summary>The patients' tabs (ItemParient and PatientsListModule): list, new patient, edit, intervals.</summary>
    public class PatientsTests : TestBase
    {
        /// <summary>
        /// The query carries id, source and mode; id=0 with mode=New opens an empty form, id=2 with
        /// mode=Edit loads patient 2.
        /// </summary>
        static ItemPatientViewModel Form(string query)
        {
            var vm = new ItemPatientViewModel();
            vm.OnNavigatedTo(new NavigationContext(new Uri("ItemParientView?" + query, UriKind.Relative)));
            return vm;
        }

        [Fact]
        public void NewPatientIsSavedWithConfiguredDayIntervalsAndDiabetesText()
        {
            // The configured intervals are copied into the new patient (checked below), while the
            // glucose limits start at 70 and 180 with nothing configured.
            Get<IConfigXmlConnection>().SetDayInterval("05111723");
            var vm = Form("id=0&source=NewButton&mode=New");
            Assert.Equal(new[] { 70, 180 }, new[] { vm.GlukozaDolny, vm.GlukozaGorny });
            // Lower-case names are typed on purpose: they read back capitalised, as "Anna Nowak".
            vm.Imie = "anna"; vm.Nazwisko = "nowak"; vm.Pesel = "80051712345";
            vm.DataUrodzenia = new DateTime(1980, 5, 17); vm.Mezczyzna = true; vm.Kobieta = false;
            vm.Email = "anna@example.com"; vm.TypCukrzycy = LangIP.diabetesType2; vm.RokZdiagnozowania = "2010";
            vm.NextCommand.Execute(null);
            Assert.Equal("NewPatientRegion:SummaryView?id=0&source=NewButton&mode=New", Regions.Navigations.Last());

            // SavePatient writes the temporary patient; in an empty database it receives id 1.
            new SummaryModel().SavePatient();
            var anna = Get<IDbXmlConnection>().GetItemPationet(1);
            Assert.Equal("Anna Nowak 80051712345", anna.Imie + " " + anna.Nazwisko + " " + anna.Pesel);
            Assert.Equal(Sex.Male, anna.Plec);
            Assert.Equal(new DateTime(1980, 5, 17), anna.DataUrodzenia);
            // The year typed as "2010" becomes a date in 2010; the edit test shows it is 1
            // January.
            Assert.Equal(2010, anna.DatoRozpoczeciaChoroby.Year);
            Assert.Equal(LangIP.diabetesType2, anna.RodzajChoroby);
            Assert.Equal("05111723", anna.PrzedzialyDobowe);
            // the form's last visit (now, with a fraction of a second) reads back as given
            Assert.Equal(ItemPatientModel.TempPatient.OstatniaWizyta, anna.OstatniaWizyta);
        }

        [Fact]
        public void EditedPatientIsUpdatedKeepsItsIntervalsAndStaysOpen()
        {
            var db = Get<IDbXmlConnection>();
            db.AddNewPatient(NewPatient("Anna", "Nowak", "80051712345"));
            // This patient's own intervals "05111723" differ from the default "06121822", so the
            // test can tell they were kept.
            var jan = NewPatient("Jan", "Kowalski", "75010154321", "05111723");
            jan.Plec = Sex.Male;
            jan.RodzajChoroby = LangIP.diabetesTypePregnancy;
            db.AddNewPatient(jan);
            var list = new PatientsListViewModel();
            list.SelectedPatient = list.Patients.Single(p => p.IdPatient == 2);
            // Opening from the list makes patient 2 the current patient, which lets the check
            // below show that saving refreshes the open patient too.
            list.OpenCommand.Execute(null);

            var vm = Form("id=2&source=EditButton&mode=Edit");
            Assert.Equal("Kowalski", vm.Nazwisko);
            Assert.Equal(LangIP.diabetesTypePregnancy, vm.TypCukrzycy);
            // "kowalski-Nowak" reads back as "Kowalski-Nowak": only the first letter is raised.
            vm.Nazwisko = "kowalski-Nowak";
            vm.GlukozaGorny = 200;
            vm.NextCommand.Execute(null);
            Assert.Equal("EditPatientRegion:SummaryView?id=2&source=EditButton&mode=Edit", Regions.Navigations.Last());

            new SummaryModel().SavePatient();
            // Still two patients: saving an edit updates the record instead of adding one.
            Assert.Equal(2, db.GetPatientsList().Count);
            jan = db.GetItemPationet(2);
            Assert.Equal("Kowalski-Nowak", jan.Nazwisko);
            Assert.Equal(new[] { 70, 200 }, new[] { jan.GlukozaZakresDolny, jan.GlukozaZakresGorny });
            Assert.Equal(Sex.Male, jan.Plec);
            Assert.Equal(LangIP.diabetesTypePregnancy, jan.RodzajChoroby);
            Assert.Equal(new DateTime(2010, 1, 1), jan.DatoRozpoczeciaChoroby);
            Assert.Equal("75010154321", jan.Pesel);
            Assert.Equal("05111723", jan.PrzedzialyDobowe);
            var open = Get<IDataContainer>().CurentPatient;
            Assert.Equal(new object[] { "Kowalski-Nowak", 200, "05111723" }, new object[] { open.Nazwisko, open.GlukozaZakresGorny, open.PrzedzialyDobowe });
            // Patient 1 keeps its surname and upper limit 180, so the update touched only id 2.
            var anna = db.GetItemPationet(1);
            Assert.Equal("Nowak", anna.Nazwisko);
            Assert.Equal(180, anna.GlukozaZakresGorny);

            // the model's AddPatient of an existing patient keeps their day intervals as well
            new ItemPatientModel().AddPatient(2, jan.Imie, jan.Nazwisko, jan.DataUrodzenia, false, jan.Pesel, jan.Adres, jan.NrTelefonu, jan.AdresEmail,
                DiabetesType.Ciazawa, jan.DatoRozpoczeciaChoroby, 70, 190, jan.PierwszaWizyta, jan.OstatniaWizyta);
            // AddPatient was given id 2 and no interval string, yet the stored intervals survive
            // while the upper limit becomes 190.
            jan = db.GetItemPationet(2);
            Assert.Equal(new object[] { 190, "05111723" }, new object[] { jan.GlukozaZakresGorny, jan.PrzedzialyDobowe });
        }

        [Fact]
        public void FormRefusesBadPeselAndEmailAndDoesNotGoOn()
        {
            var vm = Form("id=0&source=NewButton&mode=New");
            vm.Imie = "Ewa"; vm.Nazwisko = "Adamska"; vm.DataUrodzenia = new DateTime(1990, 2, 2);
            // Ten digits, and eleven characters ending in a letter, are both refused.
            foreach (var bad in new[] { "9002025432", "9002025432a" })
            {
                vm.Pesel = bad;
                Assert.False(vm.PeselValidation);
                Assert.Equal("#840000", vm.PeselBorderColor);
            }
            vm.Email = "ewa@@example";
            Assert.False(vm.EmailValidation);
            Assert.Equal("#840000", vm.EmailBorderColor);
            vm.Email = "ewa@example.com";
            Assert.True(vm.EmailValidation);

            // A refused Next must neither navigate nor replace TempPatient, so the same object is
            // expected afterwards.
            var before = ItemPatientModel.TempPatient;
            vm.NextCommand.Execute(null);
            Assert.Empty(Regions.Navigations);
            Assert.Same(before, ItemPatientModel.TempPatient);

            // a valid PESEL, but the birth date left at today is refused too
            vm.Pesel = "90020254321";
            // The PESEL is now valid; only the birth date set to today blocks the step.
            vm.DataUrodzenia = DateTime.Today;
            vm.NextCommand.Execute(null);
            Assert.Empty(Regions.Navigations);
            Assert.False(vm.DataUrodzeniaValidation);

            // a cleared first name or surname is refused too
            vm.DataUrodzenia = new DateTime(1990, 2, 2);
            // An empty string and a null are both refused, each marked with the same colour as the
            // other bad fields.
            vm.Imie = "";
            vm.Nazwisko = null;
            vm.NextCommand.Execute(null);
            Assert.Empty(Regions.Navigations);
            Assert.Equal(new[] { "#840000", "#840000" }, new[] { vm.ImieBorderColor, vm.NazwiskoBorderColor });
        }

        [Fact]
        public void IntervalsAreSavedForTheOpenPatientAndLengthsWrapMidnight()
        {
            var db = Get<IDbXmlConnection>();
            // "06121822" ends night at 6, morning at 12, afternoon at 18 and evening at 22;
            // lengths are night 22→6 = 8, morning 6, afternoon 6, evening 4, summing to 24.
            db.AddNewPatient(NewPatient("Anna", "Nowak", "80051712345", "06121822"));
            var data = Get<IDataContainer>();
            data.CurentPatient = db.GetItemPationet(1);
            // A single measurement at 00:30 shows below which period it lands after the hours
            // change.
            data.GlucodeDataContainer = new List<GlucoseData> { Measurement(new DateTime(2024, 1, 2, 0, 30, 0), 100) };
            data.FromDate = new DateTime(2024, 1, 1);
            data.ToDate = new DateTime(2024, 1, 3);

            var vm = new IntervalsPatientViewModel();
            Assert.Equal(new[] { 70, 180 }, new[] { vm.GlukozaDolny, vm.GlukozaGorny });
            Assert.Equal(new byte[] { 6, 12, 18, 22 }, new[] { vm.EndNight, vm.EndMorning, vm.EndAfternoon, vm.EndEvening });
            var lengths = new IntervalsPatientModel().GetDayIntervals();
            Assert.Equal(new[] { 8, 6, 6, 4 }, new[] { DaysIntervals.Night, DaysIntervals.Morning, DaysIntervals.Afternoon, DaysIntervals.Evening }.Select(d => lengths[d]).ToArray());

            vm.GlukozaDolny = 80; vm.GlukozaGorny = 160;
            // The evening now ends at 1, past midnight: saved as "05122001", with lengths night
            // 1→5 = 4, morning 5→12 = 7, afternoon 12→20 = 8, evening 20→1 = 5, again 24, and
            // 00:30 now lies inside the evening.
            vm.EndNight = 5; vm.EndMorning = 12; vm.EndAfternoon = 20; vm.EndEvening = 1;
            vm.SaveCommand.Execute(null);
            var anna = db.GetItemPationet(1);
            Assert.Equal(new[] { 80, 160 }, new[] { anna.GlukozaZakresDolny, anna.GlukozaZakresGorny });
            Assert.Equal("05122001", anna.PrzedzialyDobowe);
            lengths = new IntervalsPatientModel().GetDayIntervals();
            Assert.Equal(new[] { 4, 7, 8, 5 }, new[] { DaysIntervals.Night, DaysIntervals.Morning, DaysIntervals.Afternoon, DaysIntervals.Evening }.Select(d => lengths[d]).ToArray());
            // the period data are rebuilt with the new hours: 00:30 now falls in the evening
            Assert.Equal(DaysIntervals.Evening, Assert.Single(data.PeriodDataContainer).MeasurementPeriod);

            // a patient without limits of their own gets the configured ones
            data.CurentPatient.GlukozaZakresDolny = 0;
            // Zero limits count as none set: the configured low "65" is used and the upper limit
            // falls back to 180.
            data.CurentPatient.GlukozaZakresGorny = 0;
            Get<IConfigXmlConnection>().SetLowInterval("65");
            vm = new IntervalsPatientViewModel();
            Assert.Equal(new[] { 65, 180 }, new[] { vm.GlukozaDolny, vm.GlukozaGorny });
        }

        [Fact]
        public void ListOpensAndRemovesTheChosenPatient()
        {
            var db = Get<IDbXmlConnection>();
            foreach (var p in new[] { NewPatient("Jan", "Kowalski", "75010154321"), NewPatient("Anna", "Nowak", "80051712345"), NewPatient("Adam", "Kowalski", "70010154321", "05111723") })
                db.AddNewPatient(p);
            // Only patient 3, which has its own intervals, gets measurements, so opening it can be
            // checked for both.
            db.SetMeasurements(new List<GlucoseData> { Measurement(new DateTime(2024, 1, 1, 8, 0, 0), 100), Measurement(new DateTime(2024, 1, 1, 20, 0, 0), 150) }, db.GetItemPationet(3));

            var vm = new PatientsListViewModel();
            // The expected order puts the surname first, then the first name, so patient 3 comes
            // first.
            Assert.Equal(new[] { "Adam Kowalski", "Jan Kowalski", "Anna Nowak" }, vm.Patients.Select(p => p.Imie + " " + p.Nazwisko).ToArray());

            // Opening patient 3 loads its two measurements into the container and switches the
            // selected view to the charts.
            vm.SelectedPatient = vm.Patients[0];
            vm.OpenCommand.Execute(null);
            var data = Get<IDataContainer>();
            Assert.Equal(3, data.CurentPatient.IdPatient);
            Assert.Equal("05111723", data.CurentPatient.PrzedzialyDobowe);
            Assert.Equal(new[] { 100, 150 }, data.GlucodeDataContainer.Select(m => m.Value).OrderBy(v => v).ToArray());
            Assert.Equal((byte)ViewsDefinition.ChartsView, Get<ISelectedViewObservable>().SelectedView);

            vm.SelectedPatient = vm.Patients[1];
            // Patients[1] is patient 1; after removal ids 2 and 3 remain, so ids are not
            // renumbered.
            vm.RemoveCommand.Execute(null);
            Assert.Equal(new[] { "Adam Kowalski", "Anna Nowak" }, vm.Patients.Select(p => p.Imie + " " + p.Nazwisko).ToArray());
            Assert.Equal(new[] { 2, 3 }, db.GetPatientsList().Select(p => p.IdPatient).OrderBy(i => i).ToArray());
        }
    }
}
