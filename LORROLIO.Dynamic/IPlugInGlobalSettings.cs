/*
 * Lets a plug-in receive the shared settings object and be told when it changes.
 */
namespace LORROLIO.Dynamic
{
    public interface IPlugInGlobalSettings
    {
        void OnGlobalSettingsChange();

        IGlobalSettings GlobalSettings { set; get; }
    }
}
