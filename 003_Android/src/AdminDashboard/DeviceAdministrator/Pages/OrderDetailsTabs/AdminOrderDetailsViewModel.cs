/*
 * View model for the admin order details page that forwards refresh requests to its page delegate
 * and resolves the shared tabs model inspector.
 */
namespace Shared
{
    public class AdminOrderDetailsViewModel : BaseViewModel
    {
        public IOrderPageDelegate pageDelegate { get; set; }

        public override void OnViewCreate()
        {
            base.OnViewCreate();
        }

        public override void OnViewStart()
        {
            base.OnViewStart();
        }

        public void refreshOrder(System.Action completion)
        {
            // When no delegate is set, nothing runs and the completion is never called.
            pageDelegate?.refresh(completion);
        }

        public IAdminOrderDetailsTabsModelInspector GetIOrderDetailsModelInspector()
        {
            return SmartResolver.GetInstance<IAdminOrderDetailsTabsModelInspector>();
        }
    }
}
