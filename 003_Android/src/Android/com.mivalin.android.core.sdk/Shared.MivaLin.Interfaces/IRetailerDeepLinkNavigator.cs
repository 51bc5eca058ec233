namespace Shared.MivaLin.Interfaces
{
    public interface IRetailerDeepLinkNavigator
    {
        /// <summary>
        /// Invoked from the popup to navigate to retailer app which is obtained from connection settings
        /// </summary>
        void navigateToRetailerApp();

        /// <summary>
        /// Invoked from the popup to navigate to retailer web campaign for SKU rewards and show their receipt
        /// </summary>
        void navigateToCampaign();

        /// <summary>
        /// Invoked from transaction view to see if a popup should be displayed on the screen
        /// </summary>
        bool shouldShowDeepLinkPopup();
    }
}
