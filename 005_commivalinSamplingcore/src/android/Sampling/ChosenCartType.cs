/*
 * Lists the cart choices the wave cart screen tracks, with None as zero.
 */
namespace com.mivalin.Sampling.core
{
    public enum ChosenCartType : int
    {
        None = 0, Cart, basket
    }
}
