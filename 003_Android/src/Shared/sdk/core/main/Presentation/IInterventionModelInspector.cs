/*
 * Counts an order's unapproved interventions, exposes that count read-only, and can clear it.
 */
namespace Shared
{
    public interface IInterventionModelInspector
    {
        void CalculateUnapprovedInterventionCount(SmartOrder order);

        void Clear();

        int UnapprovedInterventionCount { get; }
    }
}
