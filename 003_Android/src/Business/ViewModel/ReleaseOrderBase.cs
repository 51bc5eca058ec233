/*
 * Releases the current order: ShowSplashScreen clears shared data first, then calls the subclass's
 * navigate.
 */
namespace Shared
{
    public abstract class ReleaseOrderBase : IReleaseOrder
    {
        protected abstract void navigate();

        public void ShowSplashScreen()
        {
            clearData();
            navigate();
        }

        /// <summary>
        /// Resets the HTTP client, both lifecycle managers and the edit mode, split bill and BYOB
        /// model inspectors; overrides should call base to keep these resets.
        /// </summary>
        protected virtual void clearData()
        {
            SmartHttpClient.Instance.clear();
            SmartResolver.GetInstance<IApplicationLifecycleManager>().Reset();
            SmartResolver.GetInstance<IEditModeModelInspector>().Clear();
            SmartResolver.GetInstance<ISplitBillModelInspector>().clear();
            SmartResolver.GetInstance<IBYOBModelInspector>().Clear();
            SmartResolver.GetInstance<ITransactionLifecycleManager>().Reset();
        }

        public virtual void goToRelease(){}
    }
}
