/*
 * Observer pair with no shared value; StartedSettingsControl notifies by calling
 * SetStartedSettingsComponenets on each observer, newest first.
 */
namespace DataCotainerModule
{
    public interface IStartedSettingsObservaber
    {
        void SetStartedSettingsComponenets();
    }
    public interface IStartedSettingsObservable
    {
        void AddObservableStartedSettings(IStartedSettingsObservaber o);
        void RemoveObservableStartedSettings(IStartedSettingsObservaber o);
        void NotifyObservalesStartedSettings();
    }
}
