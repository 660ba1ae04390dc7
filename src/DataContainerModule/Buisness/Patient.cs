/*
 * Mutable record of one patient's details. It is filled either through the twelve-argument
 * constructor or property by property after the empty one. DataContainer keeps one as
 * CurentPatient and reads its PrzedzialyDobowe for the day-part boundaries.
 */
using System;

namespace DataCotainerModule.Buisness
{
    public class Patient
    {
        public int IdPatient {get; set;}
        public String Imie{get; set;}
        public String Nazwisko{get; set;}
        public String Ulica{get; set;}
        public String NrDomu{get; set;}
        public String Miasto{get; set;}
        public String KodPocztowy{get; set;}
        public String NrTelefonu{get; set;}
        public String AdresEmail { get; set; }
        public String Adres { get; set; }
        public String Pesel{ get; set;}
        public DateTime DataUrodzenia{ get; set;}
        public int Wzrost{ get; set;}
        public int Waga{ get; set;}
        public Sex Plec{ get; set;}
        public int GlukozaZakresDolny{ get; set;}
        public int GlukozaZakresGorny{ get; set;}
        /// <summary>
        /// DataContainer parses the first eight characters of this as four two-digit numbers, so it
        /// must be set before a period refresh.
        /// </summary>
        public string PrzedzialyDobowe { get; set; }
        public DateTime DatoRozpoczeciaChoroby{ get; set;}
        public String RodzajChoroby { get; set; }
        public DateTime PierwszaWizyta{ get; set;}
        public DateTime OstatniaWizyta{ get; set;}
        public String ModelGlukometru{ get; set;}
        //konstruktor do edycji
        public Patient(int id, String imie, String nazwisko, String pesel, DateTime dataUrodzenia, String adres, String telefon, String email, int glukozaDolny, int glukozaGorny, DateTime dataRozpoznania, string typCukrzycy)
        {
            // Only the twelve passed values are set. Every other property, PrzedzialyDobowe
            // included, keeps its default: null strings, zero numbers, DateTime.MinValue dates and
            // Sex.Male.
            IdPatient = id;
            this.Imie = imie;
            this.Nazwisko = nazwisko;
            Pesel = pesel;
            DataUrodzenia = dataUrodzenia;
            this.Adres = adres;
            NrTelefonu = telefon;
            AdresEmail = email;
            GlukozaZakresDolny =glukozaDolny;
            GlukozaZakresGorny=glukozaGorny;
            this.DatoRozpoczeciaChoroby = dataRozpoznania;
            RodzajChoroby = typCukrzycy;

        }
        //konstruktor do nowego usera
        public Patient()
        {

        }

    }
}
