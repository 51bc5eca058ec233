/*
 * Warning codes with explicit, non-consecutive numbers, so each member's value is its stated
 * number and not its position.
 */
namespace Shared
{
	public enum SmartWarningCode
	{
		WarningCodeLinkedItemsDetected = 121,
		WarningOrderVersionVerification = 203,
		WarningCodeRouteValidationFailedForThisOrder = 206,
		WarningCodeOrderIsFromAPreviousWave = 212,
		ShopperNotPairedWithOrder = 213,
		WarningConfirmDeviceAlreadyConnectedToOrder = 214
	}
}
