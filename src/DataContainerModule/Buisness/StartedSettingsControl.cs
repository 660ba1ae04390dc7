/*
 * Keeps a list of observers and, on request, tells each one to set up its starting components. It
 * holds no other state.
 */
using System.Collections.Generic;

namespace DataCotainerModule.Buisness
{
    public class StartedSettingsControl : IStartedSettingsObservable
    {
        private List<IStartedSettingsObservaber> observaber;

        public StartedSettingsControl()
        {
            observaber = new List<IStartedSettingsObservaber>();
        }


        public void AddObservableStartedSettings(IStartedSettingsObservaber o)
        {
            observaber.Add(o);
        }

        public void RemoveObservableStartedSettings(IStartedSettingsObservaber o)
        {
            observaber.Remove(o);
        }

        public void NotifyObservalesStartedSettings()
        {
            // Walking from the last index down calls the newest observer first. It also lets an
            // observer remove itself during its callback without the loop skipping the rest.
            for (int i = observaber.Count-1 ; i >= 0; i--)
            {
                observaber[i].SetStartedSettingsComponenets();
            }
        }
    }
}
