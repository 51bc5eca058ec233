/*
 * Sends one new weight reading for an item to a service agent. When the agent calls back with the
 * item's updated weight signature, its samples, valid-sample count, average and standard deviation
 * are copied into a shared inspector and success is recorded. Initialize must run before
 * ExecuteAsync, because it stores the request values and resolves the inspector that the callback
 * writes to.
 */
using System.Threading.Tasks;
using com.mivalin.devices.api;
using Shared;
using MivaLin.ServiceAgent;

namespace com.mivalin.Sampling.core
{
	public class AddWeightSignatureActionHandler : ActionHandlerBase, IAddWeightSignatureActionHandler
	{
		private double weight;
		private long samplerId;
		private SmartBarcode barcode;
		private long? storeId;
		private string itemId;
		private ISelectedItemWeightSignatureModelInspector selectedItemWeightSignatureModelInspector;

		public void Initialize(double weight, long samplerId, SmartBarcode barcode, long? storeId, string itemId = null)
		{
			this.weight = weight;
			this.samplerId = samplerId;
			this.barcode = barcode;
			this.storeId = storeId;
			this.itemId = itemId;
			selectedItemWeightSignatureModelInspector = SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>();
		}
		
		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
			var serviceAgent = SmartResolver.GetInstance<IAddWeightSignatureServiceAgent>();
			serviceAgent.Initialize(weight, samplerId, itemId, barcode, storeId, callback);
			// outcome becomes success only if the agent invokes callback during this await;
			// otherwise the value the field already held is returned.
			await base.ExecuteAsync(serviceAgent);

			return outcome;
		}

		private void callback(SampleItemWeightSignature sampleItemWeightSignature)
		{
			selectedItemWeightSignatureModelInspector.Samples = sampleItemWeightSignature.samples;
			selectedItemWeightSignatureModelInspector.NumberOfSamples = sampleItemWeightSignature.validSamplesCount;
			selectedItemWeightSignatureModelInspector.AverageWeight = sampleItemWeightSignature.avgWeight;
			selectedItemWeightSignatureModelInspector.STD = sampleItemWeightSignature.stdDev;
			// Barcode and itemId come from Initialize, not from the response, so the inspector is
			// tagged with the item that was weighed.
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
