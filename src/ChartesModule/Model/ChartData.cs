/*
 * Holds one chart point as a date key, an integer value and a description, each set by the
 * constructor and changeable later through its setter.
 */
using System;

namespace ChartesModule.Model
{
    public class ChartData
    {
        public DateTime Key { get; set; }
        public int Value { get; set; }
        public String Description { get; set; }

        public ChartData(DateTime date, int value, String description)
        {
            Key = date;
            Value = value;
            Description = description;
        }
    }
}
