/*
 * Trust labels, Excellent 0 to Tracked 5 and ClientUnknown 6, with uppercase aliases matching
 * TrustLabelContract's names; the ClientUnknown numbers differ (6 here, 5 there).
 */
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
        ClientUnknown, // Default
        EXCELLENT = Excellent,
        GOOD = Good,
        AVERAGE = Average,
        POOR = Poor,
        NEW_USER = NewUser,
        TRACKED = Tracked
    }
}
