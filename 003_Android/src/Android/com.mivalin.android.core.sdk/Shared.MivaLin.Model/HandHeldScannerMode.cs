/*
 * Scanner modes: HandsFree 0, Trigger 1, HandHeld 2.
 */
namespace Shared.MivaLin.Model
{
    public enum HandHeldScannerMode
    {
        HandsFree,
        Trigger,
        HandHeld
    }
}
