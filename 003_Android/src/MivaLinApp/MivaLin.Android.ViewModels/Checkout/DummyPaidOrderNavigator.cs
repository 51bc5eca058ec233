/*
 * Paid-order navigator whose navigate does nothing.
 */
namespace Shared
{
    public class DummyPaidOrderNaivgator : IPaidOrderNavigator
    {
        public void navigate() { }
    }
}
