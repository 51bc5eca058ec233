/*
 * Lists 27 menu entries numbered by position, from Transaction 0 to Logout 26, so inserting an
 * entry shifts every later number.
 */
namespace Shared
{
    public enum MenuComponent
    {
        Transaction,
        Cart,
        EditOwnedBags,
        Items,
        Language,
        Currency,
        Reset,
        NewOrder,
        History,
        Feedback,
        Eula,
        Mock,
        Separator,
        AdminHeader,
        AdminOrders,
        AdminWaves,
        ChangeServer,
        ChangePassword,
        AdminStoreSelection,
        Sampling,
        ExitEditMode,
        SwitchScanner,
        RetailerDeepLink,
        ManagerApproval,
        ScannerHandsFree,
        SAMPLING_SAMPLE_ADMIN,
        Logout
    }

    
}
