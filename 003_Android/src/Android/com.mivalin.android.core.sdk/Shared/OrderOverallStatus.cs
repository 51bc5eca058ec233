/*
 * Overall order failure states; SCALE_ERROR equals Failed_With_Scale_Error (3) and UNRELIABLE
 * equals Failed_With_Unreliable_Samples (2).
 */
namespace Shared
{
    public enum OrderOverallStatus
    {
        Failed_Without_Weight_Gap,
        Failed_With_Weight_Gap,
        Failed_With_Unreliable_Samples,
        Failed_With_Scale_Error,
        Other,
        FAILED,
        SCALE_ERROR = Failed_With_Scale_Error,
        UNRELIABLE = Failed_With_Unreliable_Samples
    }
}
