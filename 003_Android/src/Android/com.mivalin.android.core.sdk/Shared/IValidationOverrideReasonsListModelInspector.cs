/*
 * Holds override reasons, the chosen one, and whether the user picked one; reasonSelected takes a
 * list position.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface IValidationOverrideReasonsListModelInspector : IBaseLifecycleModelInspector, ISavedStateOwner
    {
        List<ReasonType> Reasons { get; set; }
        bool UserSelectedReason { get; set; }
        ReasonType SelectedReason { get; set; }
        void reasonSelected(int position);
    }
}
