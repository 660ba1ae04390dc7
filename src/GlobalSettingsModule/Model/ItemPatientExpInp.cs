/*
 * One selectable patient row in the import list, holding the id, the display name and the Pesel.
 */
using DataCotainerModule.InfrastructureMVVM;

namespace GlobalSettingsModule.Model
{
    class ItemPatientExpInp : BaseViewModel
    {
        public int IdPatient { get; set; }
        public string Name { get; set; }
        public string Pesel { get; set; }

        bool _isChecked;
        /// <summary>
        /// Each set raises a change notification through the base view model, so a bound checkbox
        /// updates.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                _isChecked = value;
                OnPropertyChanged(()=>IsChecked);
            }
        }

        public ItemPatientExpInp(int idParient, string name, string pesel,bool isChecked)
        {
             IdPatient = idParient;
             Name = name;
             Pesel = pesel;
             // Set through the property, so the notification fires during construction too.
             IsChecked = isChecked;
        }
    }
}
