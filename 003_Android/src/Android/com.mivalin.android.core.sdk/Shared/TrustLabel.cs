using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared
{
    public enum TrustLabel
    {
        Excellent,
        Good,
        Average,
        Poor,
        NewUser,
        Tracked,
        ClientUnknown  // Default
    }
}
