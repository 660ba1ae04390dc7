namespace DataCotainerModule
{
    public interface IStartedSettingsObservaber
    {
        void SetStartedSettingsComponenets();
    }
    public interface IStartedSettingsObservable
    {
        void AddObservableSelectedView(IStartedSettingsObservaber o);
        void RemoveObservableSelectedView(IStartedSettingsObservaber o);
        void NotifyObservalesSelectedView();
    }
}
