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


        public void AddObservableSelectedView(IStartedSettingsObservaber o)
        {
            observaber.Add(o);
        }

        public void RemoveObservableSelectedView(IStartedSettingsObservaber o)
        {
            observaber.Remove(o);
        }

        public void NotifyObservalesSelectedView()
        {
            for (int i = observaber.Count-1 ; i >= 0; i--)
            {
                observaber[i].SetStartedSettingsComponenets();
            }
        }
    }
}
