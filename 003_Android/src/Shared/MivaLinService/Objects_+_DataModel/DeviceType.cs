/*
 * Device platforms; Mobile shares Android's value 0.
 */
namespace Shared
{
    public enum DeviceType
    { 
        Android, iOS, Zebra, CC6000,
        Mobile = Android
    }
}
