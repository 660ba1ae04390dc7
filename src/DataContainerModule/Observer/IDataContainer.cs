using System;
using System.Collections.Generic;
using DataCotainerModule.Buisness;

namespace DataCotainerModule
{
    /// <summary>
    /// Has no notification. After FromDate or ToDate changes, PeriodDataContainer refreshes only
    /// when NotifyObservales runs on DataContainer.
    /// </summary>
    public interface IDataContainer //interface oferujący możliwośc zmiany informacji wybranego zakresu dat
    {
        List<GlucoseData> GlucodeDataContainer { get; set; }//zawiera wszystkie pomiary pacienta bez podziału na przedziały czasowe

        List<GlucoseData> PeriodDataContainer { get; set; }//zawiera wszysytkie pomiary pacienta z przedzialu 
        //miedzy FormDate a ToDate

        Patient CurentPatient { get; set; }

        DateTime FromDate { get; set; }

        DateTime ToDate { get; set; }

        void ClearGlucoseDataContainer();

        void ClearCurrentPaient();

        void ClearPeriodDataContainer();

    }
}
