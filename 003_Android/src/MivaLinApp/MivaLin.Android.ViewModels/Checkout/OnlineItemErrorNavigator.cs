/*
 * Picks the next screen once an online item error has been handled, reading all state from the
 * resolved inspector.
 */
namespace Shared
{
    public class OnlineItemErrorNavigator : MainViewNavigator, IOnlineItemErrorNavigator
    {
        public OnlineItemErrorNavigator() 
        {
           
        }

        /// <summary>
        /// Checks in order: items not yet done, or errors still listed, stay on the error list;
        /// otherwise the flow goes forward if the inspector asks for it, else to the main view.
        /// </summary>
        public void navigateAfterHandlingItemFinished()
        {
            IOnlineItemErrorsMobelInspector onlineItemErrorsMobileInspector = SmartResolver.GetInstance<IOnlineItemErrorsMobelInspector>();
            if (onlineItemErrorsMobileInspector.DoneWithItems == false)
            {
                SmartNavigator.Instance.Navigate<OnlineItemErrorsViewModel>();
                return;
            }
            // A null error list and an empty one both count as no remaining errors.
            if (onlineItemErrorsMobileInspector.container.itemErrorDtos != null && onlineItemErrorsMobileInspector.container.itemErrorDtos.Count > 0)
            {
                SmartNavigator.Instance.Navigate<OnlineItemErrorsViewModel>();
                return;
            }
            if (onlineItemErrorsMobileInspector.shouldMoveForeward)
            {
                NavigateForward();
                return;
            }
            SmartNavigator.Instance.Navigate<MainViewModel>();
        }
    }
}
