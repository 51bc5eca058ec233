/*
 * Maps a mobile configuration response onto a SmartAppConfiguration.
 */
using Shared.MivaLin.Contracts.Responses;

namespace Shared.MivaLin.Contracts.Converters
{
    public interface IMobileConfigurationConverter
    {
        SmartAppConfiguration Convert(MobileConfigurationResponse mobileConfigurationContract);
    }
}
