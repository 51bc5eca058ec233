/*
 * Translates scanned item kinds in both directions between the contract enum and ScannedItemType,
 * pairing each of the six named members with its same-named counterpart, so a named value survives
 * a round trip unchanged.
 */
namespace Shared.MivaLin.Contracts.Converters
{
    public class ScannedItemTypeConverter
    {
        /// <summary>
        /// Maps a contract value to the matching ScannedItemType by name; the switch has no default
        /// branch, so only values outside the six listed cases reach the fallback below.
        /// </summary>
        public ScannedItemType Convert(Shared.MivaLin.Contracts.Model.ScannedItemTypeContract scannedItemTypeContract)
        {
            switch (scannedItemTypeContract)
            {
                case Shared.MivaLin.Contracts.Model.ScannedItemTypeContract.UNIT:
                    return ScannedItemType.UNIT;
                case Shared.MivaLin.Contracts.Model.ScannedItemTypeContract.WEIGHTED:
                    return ScannedItemType.WEIGHTED;
                case Shared.MivaLin.Contracts.Model.ScannedItemTypeContract.DEPARTMENT:
                    return ScannedItemType.DEPARTMENT;
                case Shared.MivaLin.Contracts.Model.ScannedItemTypeContract.FIXED_QUANTITY:
                    return ScannedItemType.FIXED_QUANTITY;
                case Shared.MivaLin.Contracts.Model.ScannedItemTypeContract.OFFLINE:
                    return ScannedItemType.OFFLINE;
                case Shared.MivaLin.Contracts.Model.ScannedItemTypeContract.PACKAGE:
                    return ScannedItemType.PACKAGE;
            }
            // An undefined contract value, for example one cast from an integer that no case
            // lists, becomes OFFLINE.
            return ScannedItemType.OFFLINE;
        }

        /// <summary>
        /// Reverse mapping of the overload above; the argument's type alone decides which overload
        /// a caller gets.
        /// </summary>
        public Shared.MivaLin.Contracts.Model.ScannedItemTypeContract Convert(ScannedItemType scannedItemType)
        {
            switch (scannedItemType)
            {
                case ScannedItemType.UNIT:
                    return Shared.MivaLin.Contracts.Model.ScannedItemTypeContract.UNIT;
                case ScannedItemType.WEIGHTED:
                    return Shared.MivaLin.Contracts.Model.ScannedItemTypeContract.WEIGHTED;
                case ScannedItemType.DEPARTMENT:
                    return Shared.MivaLin.Contracts.Model.ScannedItemTypeContract.DEPARTMENT;
                case ScannedItemType.FIXED_QUANTITY:
                    return Shared.MivaLin.Contracts.Model.ScannedItemTypeContract.FIXED_QUANTITY;
                case ScannedItemType.OFFLINE:
                    return Shared.MivaLin.Contracts.Model.ScannedItemTypeContract.OFFLINE;
                case ScannedItemType.PACKAGE:
                    return Shared.MivaLin.Contracts.Model.ScannedItemTypeContract.PACKAGE;
            }
            // An unlisted ScannedItemType falls back to UNIT, not OFFLINE, so such a value does
            // not round-trip to itself.
            return Shared.MivaLin.Contracts.Model.ScannedItemTypeContract.UNIT;
        }
    }
}
