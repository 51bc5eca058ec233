/*
 * Holds the order being validated and the count of validated carts.
 */
namespace Shared
{
    public interface IOrderValidateModelInspector
    {
        int CartsValidated { get; set; }

        SmartOrder Order { get; set; }
    }
}
