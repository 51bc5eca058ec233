/*
 * Asks a service agent to classify barcode data into a data pattern and passes the result to the
 * caller's completion handler. Errors are turned into a Failed outcome and network failures into
 * an Offline outcome. Both bypass the base class's reporting.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

using com.mivalin.client.api;

namespace Shared
{
	public class RecognizeDataPatternActionHandler : ActionHandlerBase, IRecognizeDataPatternActionHandler
	{
		string barcodeData;
		Action<DataPatternType> completionHandler;

		public void initialize(string barcodeData, Action<DataPatternType> completionHandler)
		{
			this.barcodeData = barcodeData;
			this.completionHandler = completionHandler;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			IRecognizeDataPatternServiceAgent serviceAgent = SmartResolver.GetInstance<IRecognizeDataPatternServiceAgent>();
			serviceAgent.initialize(barcodeData, successCallback);

			await ExecuteAsync(serviceAgent);
			return outcome;
		}

		void successCallback(DataPatternType dataPattern)
		{
			// The completion handler may be null. In that case the pattern is discarded, but the
			// outcome still becomes Success.
			completionHandler?.Invoke(dataPattern);
			outcome = ActionHandlerOutcome.Success;
		}

		/// <summary>
		/// No base handling runs here, so the caller learns of the failure only from the returned
		/// outcome.
		/// </summary>
		protected override void ReportError(SmartException smartException)
		{
			outcome = ActionHandlerOutcome.Failed;
		}

		protected override void handleNetworkException(SmartException smartException)
		{
			outcome = ActionHandlerOutcome.Offline;
		}
	}
}
