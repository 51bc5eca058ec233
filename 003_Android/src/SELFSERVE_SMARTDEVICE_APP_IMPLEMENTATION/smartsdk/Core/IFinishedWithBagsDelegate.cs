/*
 * Callbacks for bag selection: one marks choosing as finished, one reports whether bags were
 * chosen, and one binds the bags view.
 */
namespace Shared
{
    public interface IFinishedWithBagsDelegate
    {
        void FinishedChoosingBags();

        bool didChooseBags();

        void bagsViewBindHandler();
    }
}
