using Newtonsoft.Json;
using Shared.MivaLin.Json;

namespace Shared
{
    /// <summary>
    /// Validation results from PASSED 0 to ClientUnknown 3, as in ValidationStatusContract.
    /// </summary>
    public enum ValidationStatus
    {
        PASSED,
        FAILED,
        SKIPPED,
        ClientUnknown  // Default
    }
}
