/*
 * Drives the invoice screen by fetching an order's invoice, as an image or a file, through an
 * action handler and storing the bytes on a historical-order inspector the view reads. The
 * external handlers are used only when a retailer ticket is requested and the unmutable attributes
 * allow external invoices. Failures go to handleOutcome, which either falls back to the regular
 * invoice silently or shows an alert. Whether a first download has succeeded is saved and restored
 * with the view model attributes, because that fallback depends on it.
 */
using System;
using Shared.MivaLin;

namespace Shared
{
    public class InvoiceViewModel: BaseViewModel
    {
        /// <summary>
        /// Key under which the first-download flag is saved and restored.
        /// </summary>
        static readonly string INITIAL_DOWNLOAD_SUCCESS_ATTR = "initialDownloadSuccess";

        public ISelectedHistoricalOrderModelInspector historicalOrdersModelInspector { get; private set; }

        /// <summary>
        /// Becomes true on the first successful download and stays true; while it is false, a
        /// failed retailer-ticket request falls back silently and a dismissed alert leaves the
        /// screen.
        /// </summary>
        bool initialInvoiceDownloadSuccess = false;

        public override void OnViewCreate()
        {
            base.OnViewCreate();
            historicalOrdersModelInspector = SmartResolver.GetInstance<ISelectedHistoricalOrderModelInspector>();
            if (!historicalOrdersModelInspector.IsInitialized())
                historicalOrdersModelInspector.Initialize();
        }

        public override void WriteViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
        {
            base.WriteViewModelAttributes(viewModelAttributesMediator);
            viewModelAttributesMediator.PutBoolean(INITIAL_DOWNLOAD_SUCCESS_ATTR, initialInvoiceDownloadSuccess);
        }

        public override void ReadViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
        {
            base.ReadViewModelAttributes(viewModelAttributesMediator);
            initialInvoiceDownloadSuccess = viewModelAttributesMediator.GetBoolean(INITIAL_DOWNLOAD_SUCCESS_ATTR);
        }

        public void GoBack()
        {
            historicalOrdersModelInspector.Clear();
            SmartResolver.GetInstance<IInvoiceNavigator>().navigateBack();
        }

        public void GetInvoiceImage(bool useRetailerTicket, Action completion = null) {
            // Set before the request so handleOutcome knows which kind of invoice failed.
            historicalOrdersModelInspector.UsingRegularInvoice = !useRetailerTicket;
			bool hasExternalInvoice = GetUnmutableAttributes().useExternalInvoice;
			IGetInvoiceActionHandlerBase invoiceGenerationActionHandler;
			if (useRetailerTicket && hasExternalInvoice)
			{
				invoiceGenerationActionHandler = SmartResolver.GetInstance<IGetExternalInvoiceImageActionHandler >();
			}
			else 
				invoiceGenerationActionHandler = SmartResolver.GetInstance<IGetInvoiceImageActionHandler>();
			
            // A just-finished order's id comes from the current smart order; otherwise it comes
            // from the historical order held by the inspector.
            long orderId = SmartResolver.GetInstance<IInvoiceNavigator>().orderFinished ?
                GetSmartOrder().id : historicalOrdersModelInspector.OrderId;


            invoiceGenerationActionHandler.initialize(orderId, (byteContent) => {
                historicalOrdersModelInspector.InvoiceImage = byteContent;
            } );

            // The switch between invoice kinds is enabled only on the first success; on failure
            // the stored bytes are emptied and this method is passed to handleOutcome so it can
            // reload.
            ExecuteActionHandlerAsync(invoiceGenerationActionHandler, true, (outcome) => {
                if (outcome == ActionHandlerOutcome.Success)
                {
                    if (!initialInvoiceDownloadSuccess)
                        historicalOrdersModelInspector.SwitchInvoiceEnabled = true;
                    initialInvoiceDownloadSuccess = true;
                }
                else
                {
                    historicalOrdersModelInspector.InvoiceImage = new byte[0];
                    handleOutcome(outcome, GetInvoiceImage, completion);
                }
            });
        }

		public void GetInvoiceFile(bool useRetailerTicket, Action completion = null)
		{
			historicalOrdersModelInspector.UsingRegularInvoice = !useRetailerTicket;
			bool hasExternalInvoice = GetUnmutableAttributes().useExternalInvoice;
			IGetInvoiceActionHandlerBase invoiceGenerationActionHandler;
			if (useRetailerTicket && hasExternalInvoice)
			{
				invoiceGenerationActionHandler = SmartResolver.GetInstance<IGetExternalInvoiceFileActionHandler>();
			}
			else
				invoiceGenerationActionHandler = SmartResolver.GetInstance<IGetInvoiceFileActionHandler>();

			long orderId = SmartResolver.GetInstance<IInvoiceNavigator>().orderFinished ?
				GetSmartOrder().id : historicalOrdersModelInspector.OrderId;

			// Unlike the image request, this callback also runs the completion after storing the
			// bytes.
			invoiceGenerationActionHandler.initialize(orderId, (byteContent) =>
			{
				historicalOrdersModelInspector.InvoiceFile = byteContent;
				completion?.Invoke();
			});

			ExecuteActionHandlerAsync(invoiceGenerationActionHandler, true, (outcome) => {
				if (outcome == ActionHandlerOutcome.Success)
				{
					if (!initialInvoiceDownloadSuccess)
						historicalOrdersModelInspector.SwitchInvoiceEnabled = true;
					initialInvoiceDownloadSuccess = true;
				}
				else
				{
					historicalOrdersModelInspector.InvoiceFile = new byte[0];
					handleOutcome(outcome, GetInvoiceFile, completion);
				}
			});
		}

        /// <summary>
        /// Treats a file that could not be loaded as a Failed outcome, so the same fallback or
        /// alert applies, with no completion.
        /// </summary>
        public void invoiceFileLoadFailed(){
            handleOutcome(ActionHandlerOutcome.Failed, GetInvoiceFile, null);
        }

        /// <summary>
        /// reloadInvoice is GetInvoiceImage or GetInvoiceFile, called with false to ask for the
        /// regular invoice. The exception defaults to a download failure, becomes a timeout when
        /// offline, or a retailer-invoice-not-found when the regular invoice was not in use.
        /// Example: the first retailer-ticket request fails with Failed, so the not-found exception
        /// is chosen; the first branch then selects the regular invoice and, unless that exception
        /// is a NetworkSmartException, reloads it without an alert.
        /// </summary>
        void handleOutcome(ActionHandlerOutcome outcome, Action<bool,Action> reloadInvoice, Action completion)
        {
            SmartException exception = new InvoiceDownloadFailedSmartException();
            if (outcome == ActionHandlerOutcome.Offline)
                exception = new TimeOutSmartException();
            else if (!historicalOrdersModelInspector.UsingRegularInvoice)
                exception = new MetroInvoiceNotFoundSmartException();

            if (!initialInvoiceDownloadSuccess && !historicalOrdersModelInspector.UsingRegularInvoice)
            { // Immediately process unusual result only on first Invoice Image request.
                // switch back to regular one and reload automatically
                historicalOrdersModelInspector.UsingRegularInvoice = true;
				// A network exception ends here with no alert and no reload, leaving the regular
				// invoice selected.
				if (exception is NetworkSmartException)
				{
					return;
				}
				exception = null; 
                historicalOrdersModelInspector.SwitchInvoiceEnabled = false;
                reloadInvoice(false, completion);
            } else
                SmartPopup.Instance.Alert(exception, null, () =>
                {
                    // On dismissal, a screen that never showed an invoice is left through GoBack;
                    // otherwise a retailer-invoice failure reloads the regular invoice, while a
                    // network error or a regular-invoice failure just ends.
                    if (initialInvoiceDownloadSuccess)
                    {
                        lastOperationOffline = false;
                        // check if last loaded invoice was the retailer's one
                        bool savedRegularInvoice = historicalOrdersModelInspector.UsingRegularInvoice;
                        if (!savedRegularInvoice)
                            historicalOrdersModelInspector.UsingRegularInvoice = true;

						if (exception is NetworkSmartException)
						{
							return;
						}
						// after the retailer's invoice, load the regular invoice back
						if (savedRegularInvoice)
							return;
						// Since the first-download flag is already true here, a successful reload
						// does not re-enable the switch.
						historicalOrdersModelInspector.SwitchInvoiceEnabled = false;
                        reloadInvoice(false, completion);
                    } else
                        GoBack();
                });
        }

        public string getShareTitle() {
            return LanguageUtils.LocalizedString("invoice");
        }

        public string getShareSubject() {
            // Uses the inspector's OrderId, giving the localized invoice word, a space, and that
            // id.
            return $"{LanguageUtils.LocalizedString("invoice")} {historicalOrdersModelInspector.OrderId}";
        }
        public string getShareContent() {
            return LanguageUtils.LocalizedString("invoiceShareExtraText");
        }
    }
}
