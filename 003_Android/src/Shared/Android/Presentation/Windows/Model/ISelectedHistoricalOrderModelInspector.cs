/*
 * State of a selected past order: its id, the invoice file and image bytes, whether invoice
 * switching is enabled, and whether the regular invoice is used.
 */
namespace Shared
{
    public interface ISelectedHistoricalOrderModelInspector : IBaseLifecycleModelInspector
    {
        byte[] InvoiceFile { get; set; }

        byte[] InvoiceImage { get; set; }

        long OrderId { get; set; }

        bool SwitchInvoiceEnabled { get; set; }

        bool UsingRegularInvoice { get; set; }
    }
}
