/*
 * Converts between strings and DateTime. ToDateTime picks an exact format from where dashes, dots
 * and colons sit, and ToStringData writes the dot-separated layout that ToDateTime's dot branch
 * reads back.
 */
using System;
using DataCotainerModule.Logger;
using System.Globalization;


namespace DataCotainerModule.Buisness
{
    public static class DateTimeConvertersExtension
    {
        public static DateTime ToDateTime(this String date)
        {
            try
            {
                string format = String.Empty;
                // These checks run in order, and later matches override earlier ones. A string
                // with no colon has IndexOf -1, so it gets the time-first format.
                if (date.IndexOf("-") > 3)
                {
                    format = "yyyy-MM-ddTHH:mm:ss";
                }

                if (date.IndexOf("-") > 3 && date.Length > 19)
                {
                    format = "yyyy-MM-ddTHH:mm:ss.FFFFFFFK";
                }

                if (date.IndexOf(".") > 1 && date.IndexOf(".") < 5)
                {
                    format = "dd.MM.yyyy HH:mm:ss";
                }
             
                if (date.IndexOf(":") < 3)
                {
                    format = "HH:mm dd.MM.yyyy";
                }
             
                return DateTime.ParseExact(date, format, CultureInfo.InvariantCulture);
            }
            catch(Exception e)
            {
                // Any failure, including a string that matches no format, is logged and returns
                // DateTime.MinValue.
                Logger.Logger.Write(e.Message, e.StackTrace, e.TargetSite.Name);
                return DateTime.MinValue;
            }
        }

        public static String ToStringData(this DateTime date)
        {
            return date.ToString("dd.MM.yyyy HH:mm:ss");
        }

    }

}
