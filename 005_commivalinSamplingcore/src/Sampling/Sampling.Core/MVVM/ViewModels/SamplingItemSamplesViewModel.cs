/*
 * Drives the screen that lists one item's weight samples and lets the operator add, mark and
 * delete them. On first start it initializes the shared selected-item inspector and runs an action
 * handler for the item chosen in the weight signature list inspector. Adding and deleting samples
 * also go through resolved action handlers, which receive the operator id, the selected store id,
 * and the item's id and barcode. Leaving the screen asks for confirmation when samples are flagged
 * as outliers. It then syncs the list inspector, clears the selected item and navigates to the
 * scan screen.
 */
namespace com.mivalin.Sampling.core
{
	using Shared;
	using System;
	using System.Collections.Generic;
	using Shared.MivaLin.Views.Converters;
	using com.mivalin.devices.api;

	public class SamplingItemSamplesViewModel : BaseViewModel
	{
		private string _backButtonText;

		public string backButtonText
		{
			get { return _backButtonText; }
			// The assigned value is not stored: the setter picks the localized cancel or back text
			// from the current edit mode, which is why setBackButtonText assigns an empty string
			// just to refresh it.
			set { _backButtonText = LanguageUtils.LocalizedString(selectedModelInspector.isEditMode ? "cancel" : "back"); RaisePropertyChanged(() => backButtonText); }
		}

		private IWeightSignatureListModelInspector weightSignatureListModelInspector;
		public List<DotsMenuComponent> menuComponnents { get; private set; }
		public ISelectedItemWeightSignatureModelInspector selectedModelInspector { get; private set; }
		private BaseWeightStringFormatter formatter;

		/// <summary>
		/// Count of samples marked for deletion, kept across view recreation through the attribute
		/// methods below.
		/// </summary>
		public int samplesForDeletion { get; set; }
		private static readonly string SAMPLES_FOR_DELETION_ATTR = "samplesForDeletion";

		public override void OnViewCreate()
		{
			base.OnViewCreate();
			weightSignatureListModelInspector = SmartResolver.GetInstance<IWeightSignatureListModelInspector>();
			selectedModelInspector = SmartResolver.GetInstance<ISelectedItemWeightSignatureModelInspector>();
			menuComponnents = new List<DotsMenuComponent> { DotsMenuComponent.EDIT_SAMPLES };
			formatter = new PostfixWeightStringFormatter(10, LanguageUtils.LocalizedString(Shared.UnitOfMeasureUtils.GetUomStringResourceKey(Shared.UnitOfMeasure.Kilogram)));
		}

		public override void OnViewStart()
		{
			base.OnViewStart();
			// Loading runs only while the shared inspector reports that it is not initialized, so
			// restarting the view with an initialized inspector does not load the item again.
			if (!selectedModelInspector.IsInitialized())
			{
				selectedModelInspector.Initialize();
				ItemWeightSignatureHeader selectedItemWeightSignature = weightSignatureListModelInspector.chosenItemWeightSignature;
				executeSelectedWeightSignatureActionHandler(selectedItemWeightSignature);
			}
		}

		public override void WriteViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
		{
			base.WriteViewModelAttributes(viewModelAttributesMediator);
			// Stored under a fixed key so that ReadViewModelAttributes restores the same count.
			viewModelAttributesMediator.PutInt(SAMPLES_FOR_DELETION_ATTR, samplesForDeletion);
		}

		public override void ReadViewModelAttributes(IViewModelAttributesMediator viewModelAttributesMediator)
		{
			base.ReadViewModelAttributes(viewModelAttributesMediator);
			samplesForDeletion = viewModelAttributesMediator.GetInt(SAMPLES_FOR_DELETION_ATTR);
			RaisePropertyChanged(() => samplesForDeletion);
		}

		public IAddSampleView GetAddSampleView()
		{
			ISamplingOptionsModelInspector samplingOptionsProvider = SmartResolver.GetInstance<ISamplingOptionsModelInspector>();
			// When no options provider is resolved, the null-conditional comparison is false and
			// the manual entry view is returned.
			return samplingOptionsProvider?.AddSampleOptionType
				== Shared.AddSampleOptionType.Scale ?
				(IAddSampleView)SmartResolver.GetInstance<IScaleAddSampleView>()
			: (IAddSampleView)SmartResolver.GetInstance<IManualAddSampleView>();
		}

		private void executeSelectedWeightSignatureActionHandler(ItemWeightSignatureHeader weightSignatureHeader)
		{
			ISelectedWeightSignatureActionHandler getSelectedWeightSignatureActionHandler = SmartResolver.GetInstance<ISelectedWeightSignatureActionHandler>();
			long selectedStoreId = SmartResolver.GetInstance<IStoreSelectionModelInspector>().selectedStoreId;
			long currentOperatorId = GetUserLifecycleManager().GetOpertorId().Value;
			getSelectedWeightSignatureActionHandler.Initialize(currentOperatorId, weightSignatureHeader.barcode, selectedStoreId, weightSignatureHeader.id);
			ExecuteActionHandlerAsync(getSelectedWeightSignatureActionHandler, true, null);
		}

		public void onBackPressed(Action onNavigation = null)
		{
			if (selectedModelInspector.MarkOutlier())
			{
				SmartException smartException = new SamplingHasOutliersSmartException();
				// Confirming keeps the operator on this screen; declining runs the callback and
				// then leaves.
				SmartPopup.Instance.Confirm(smartException, null, (confirm) =>
				{
					if (confirm)
						return;
					onNavigation?.Invoke();
					goBack();
				});
				return;
			}
			onNavigation?.Invoke();
			goBack();
		}

		public void recoverSamplesToDelete()
		{
			// Clears every sample's deletion flag and resets the count; a missing inspector or a
			// null or empty list leaves the count as it was.
			if (selectedModelInspector == null || selectedModelInspector.Samples == null || selectedModelInspector.Samples.Count == 0)
				return;
			foreach (Sample sample in selectedModelInspector.Samples)
			{
				sample.selectedForDeletion = false;
			}
			samplesForDeletion = 0;
		}

		private void goBack()
		{
			// The list inspector is synced while the selected item still holds its data, before
			// Clear resets it and the scan screen is shown.
			weightSignatureListModelInspector.SyncWeightSignaturesWithSamples();
			selectedModelInspector.Clear();
			SmartNavigator.Instance.Navigate<SamplingItemScanViewModel>(null);
		}

		public void MenuComponentClicked(DotsMenuComponent component)
		{
			switch (component)
			{
				case DotsMenuComponent.EDIT_SAMPLES:
					// Toggles edit mode; any other menu component is ignored.
					selectedModelInspector.isEditMode = !selectedModelInspector.isEditMode;
					break;
			}
		}

		public void AddSample(string sample, Action errorCallback)
		{
			// An empty entry shows an alert whose dismissal calls errorCallback, and nothing is
			// sent to the handler.
			if (sample.Length == 0)
			{
				SmartException smartException = new SamplingNoWeightSmartException();
				SmartPopup.Instance.Alert(smartException, null, () => errorCallback?.Invoke());
				return;
			}
			// Removes the formatter's postfix, parses the number and converts it from the current
			// unit of measure to the service unit; a result of zero or below is rejected with the
			// same alert pattern.
			sample = formatter.unformat(sample);
			WeightConverter converter = new WeightConverter();
			double weight = converter.ConvertForService(UnitOfMeasureUtils.GetUnitOfMeasure(), (double)SmartCurrency.SmartDecimalParse(sample));
			if (weight <= 0)
			{
				SmartException smartException = new SamplingIlleagelWeightSmartException();
				SmartPopup.Instance.Alert(smartException, null, () => errorCallback?.Invoke());
				return;
			}
			executeAddSampleActionHandler(weight);
		}

		private void executeAddSampleActionHandler(double sample)
		{
			IAddWeightSignatureActionHandler addWeightSignatureActionHandler = SmartResolver.GetInstance<IAddWeightSignatureActionHandler>();
			long selectedStoreId = SmartResolver.GetInstance<IStoreSelectionModelInspector>().selectedStoreId;
			long currentOperatorId = GetUserLifecycleManager().GetOpertorId().Value;
			addWeightSignatureActionHandler.Initialize(sample, currentOperatorId, selectedModelInspector.itemBarcode, selectedStoreId, selectedModelInspector.itemId);
			ExecuteActionHandlerAsync(addWeightSignatureActionHandler, true, null);
		}

		public void DeleteSamples()
		{
			if (selectedModelInspector.Samples == null)
				return;
			// Collects only the samples flagged for deletion; if none are flagged, no handler
			// runs.
			List<Sample> selectedSmaples = new List<Sample>();
			foreach (Sample sample in selectedModelInspector.Samples)
			{
				if (sample.selectedForDeletion)
					selectedSmaples.Add(sample);
			}
			if (selectedSmaples.Count == 0)
				return;

			executeDeleteSamplesActionHandler(selectedSmaples);

		}

		private void executeDeleteSamplesActionHandler(List<Sample> samples)
		{
			IRemoveWeightSignaturesActionHandler removeWeightSignatureActionHandler = SmartResolver.GetInstance<IRemoveWeightSignaturesActionHandler>();
			long selectedStoreId = SmartResolver.GetInstance<IStoreSelectionModelInspector>().selectedStoreId;
			long currentOperatorId = GetUserLifecycleManager().GetOpertorId().Value;
			removeWeightSignatureActionHandler.Initialize(samples, currentOperatorId, selectedModelInspector.itemId, selectedModelInspector.itemBarcode, selectedStoreId);
			ExecuteActionHandlerAsync(removeWeightSignatureActionHandler, true, OnDeleteSamplesActionHandlerOutcome);

		}

		public string reformatWeight(string weight)
		{
			return formatter.format(weight);
		}

		private void OnDeleteSamplesActionHandlerOutcome(ActionHandlerOutcome outcome)
		{
			// Edit mode ends whatever the outcome, but the deletion count is reset and announced
			// only when the handler did not fail.
			selectedModelInspector.isEditMode = false;
			if(outcome == ActionHandlerOutcome.FAILED)
				return;
			
			samplesForDeletion = 0;
			RaisePropertyChanged(() => samplesForDeletion);
		}

		public void setBackButtonText()
		{
			backButtonText = "";
		}
	}
}
