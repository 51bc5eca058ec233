/*
 * Asks a service agent to remove a given list of samples from an item's weight signature. It then
 * overwrites a shared inspector with the signature the agent returns through the callback and
 * records success. Initialize has to be called first, as ExecuteAsync and the callback read the
 * fields it sets and the inspector it resolves.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using com.mivalin.devices.api;
using Shared;
using MivaLin.ServiceAgent;

namespace com.mivalin.Sampling.core
{
	public class RemoveWeightSignaturesActionHandler : ActionHandlerBase, IRemoveWeightSignaturesActionHandler
	{
		private List<Sample> samples;
		private long samplerId;
		private string itemId;
		private SmartBarcode barcode;
		private long? storeId;
		private ISelectedItemWeightSignatureModelInspector selectedItemWeightSignatureModelInspector;

		public void Initialize(List<Sample> samples, long samplerId, string itemId, SmartBarcode barcode, long? storeId)
		{
			this.samples = samples;
			this.samplerId = samplerId;
			this.itemId = itemId;
			this.barcode = barcode;
			this.storeId = storeId;
			selectedItemWeightSignatureModelInspector = SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>();
		}
		
		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IRemoveWeightSignaturesServiceAgent>();
			// The callback is handed to the agent here; if it never fires, this class does not set
			// outcome to success.
			serviceAgent.Initialize(samples, samplerId, itemId, barcode, storeId, callback);
			await base.ExecuteAsync(serviceAgent);

			return outcome;
		}

		private void callback(SampleItemWeightSignature sampleItemWeightSignature)
		{
			// The inspector's values are replaced, not merged, so afterwards it shows the samples
			// the agent reported after removal. Item id and barcode are taken from Initialize.
			selectedItemWeightSignatureModelInspector.Samples = sampleItemWeightSignature.samples;
			selectedItemWeightSignatureModelInspector.NumberOfSamples = sampleItemWeightSignature.validSamplesCount;
			selectedItemWeightSignatureModelInspector.AverageWeight = sampleItemWeightSignature.avgWeight;
			selectedItemWeightSignatureModelInspector.STD = sampleItemWeightSignature.stdDev;
			selectedItemWeightSignatureModelInspector.itemId = itemId;
			selectedItemWeightSignatureModelInspector.itemBarcode = barcode;

			this.generateOutcome();
		}

		private void generateOutcome()
		{
			this.outcome = ActionHandlerOutcome.success;
		}
	}
}
