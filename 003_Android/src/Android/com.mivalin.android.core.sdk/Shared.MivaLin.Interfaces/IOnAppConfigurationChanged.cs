/*
 * Callback that receives the new SmartAppConfiguration when the configuration changes.
 */
namespace Shared.MivaLin.Interfaces
{
    public interface IOnAppConfigurationChanged
    {
        void onChange(SmartAppConfiguration appConfiguration);
    }
}
