/*
 * Picks the reliability to show for a scanned item, with NONE when none is known.
 */
namespace Shared.MivaLin.Views.Converters
{
    public class ReliabilityConverter
    {
        public Reliability ConvertLearnedReliability(ScannedItem item)
        {
            return item.getWeightSignature()?.learnedReliability ?? Reliability.NONE;
        }

        public Reliability ConvertReliability(ScannedItem item)
        {
            // Weighted items always report WEIGHTED, whatever their own reliability value.
            if (item.type == ScannedItemType.WEIGHTED)
                return Reliability.WEIGHTED;
            return item.reliability ?? Reliability.NONE;
        }
    }
}
