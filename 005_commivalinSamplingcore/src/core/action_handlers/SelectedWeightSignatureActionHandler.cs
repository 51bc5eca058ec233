/*
 * Looks up the weight signature of one item through a service agent and loads it into a shared
 * inspector, keyed by the barcode and the optional item id given to Initialize. Initialize must
 * precede ExecuteAsync, since the agent call and the callback use the stored values and the
 * resolved inspector. The outcome is success whenever the callback runs, whether or not a
 * signature came back.
 */
using System.Threading.Tasks;
using com.mivalin.devices.api;
using Shared;
using MivaLin.ServiceAgent;

namespace com.mivalin.Sampling.core
{
	public class SelectedWeightSignatureActionHandler : ActionHandlerBase, ISelectedWeightSignatureActionHandler
	{
		private long samplerId;
		private SmartBarcode barcode;
		private string itemId;
		private long? storeId;
		private ISelectedItemWeightSignatureModelInspector selectedItemWeightSignatureModelInspector;

		public void Initialize(long samplerId, SmartBarcode barcode, long? storeId, string itemId = null)
		{
			this.samplerId = samplerId;
			this.barcode = barcode;
			this.itemId = itemId;
			this.storeId = storeId;
			this.selectedItemWeightSignatureModelInspector = SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>();
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			ISelectedWeightSignatureServiceAgent serviceAgent = SmartResolver.GetInstance<ISelectedWeightSignatureServiceAgent>();
			serviceAgent.Initialize(samplerId, barcode, itemId, storeId, callback);
			await base.ExecuteAsync(serviceAgent);

			return outcome;
		}

		private void callback(SampleItemWeightSignature sampleItemWeightSignature)
		{
			// A null signature clears the inspector but keeps the barcode, so the scanned item
			// stays identified while showing no samples; itemId is not written in this branch.
			if (sampleItemWeightSignature == null)
			{
				selectedItemWeightSignatureModelInspector.Clear();
				selectedItemWeightSignatureModelInspector.itemBarcode = barcode;
				this.generateOutcome();
				return;
			}

			// When the service sends no description, the barcode's Data text is shown instead, so
			// a signature whose description is null displays barcode.Data.
			selectedItemWeightSignatureModelInspector.ItemDescription = sampleItemWeightSignature.description ?? barcode.Data;
			selectedItemWeightSignatureModelInspector.Samples = sampleItemWeightSignature.samples;
			selectedItemWeightSignatureModelInspector.NumberOfSamples = sampleItemWeightSignature.validSamplesCount;
			selectedItemWeightSignatureModelInspector.AverageWeight = sampleItemWeightSignature.avgWeight;
			selectedItemWeightSignatureModelInspector.STD = sampleItemWeightSignature.stdDev;
			selectedItemWeightSignatureModelInspector.itemBarcode = barcode;
			selectedItemWeightSignatureModelInspector.itemId = itemId;
			this.generateOutcome();
		}

		private void generateOutcome()
		{
			this.outcome = ActionHandlerOutcome.success;
		}
	}
}
