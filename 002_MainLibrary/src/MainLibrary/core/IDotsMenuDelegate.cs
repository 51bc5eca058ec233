/*
 * Supplies a dots menu's components, handles a click on one, and says whether a component's action
 * should run.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface IDotsMenuDelegate
    {
        List<DotsMenuComponent> GetMenuComponents();

        bool MenuComponentClicked(DotsMenuComponent component);

        bool ShouldDoAction(DotsMenuComponent component);
    }
}
