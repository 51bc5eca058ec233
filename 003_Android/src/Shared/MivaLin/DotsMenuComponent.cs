/*
 * ReportOrder follows the alias KSMresetScale (ResetWeight, 7), so it takes 8; Reset also aliases
 * ResetWeight.
 */
namespace Shared
{
    public enum DotsMenuComponent
    { 
        Rescan, Unlock, Override, RePostOrder, SwapDevice, EditOrder, EditList, ResetWeight,
        EDIT_SAMPLES = EditList,
        KSMresetScale = ResetWeight,
        ReportOrder,
        Reset = ResetWeight
    }

}
