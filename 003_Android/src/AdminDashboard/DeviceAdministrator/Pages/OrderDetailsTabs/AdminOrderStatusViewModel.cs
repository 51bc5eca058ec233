/*
 * Builds the list of display models for the admin order status tab. setupData clears the list and
 * uses the given order or the current one. It adds a title model with totals, order score and
 * trust data, then one or more status models. A failed validation expands into failure detail
 * models chosen by the overall status, plus pending-approval and recommended-items entries when
 * they apply. The order score comes from a weight-data-extender validator result when one exists,
 * and otherwise from the order's reliability score.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Model;
using Shared.MivaLin.Model.InterventionReports.Validations;

namespace Shared
{
    public class AdminOrderStatusViewModel : BaseViewModel
    {
        private OrderOverallStatusConverter statusConverter = new OrderOverallStatusConverter();

        public List<AdminOrderBaseModel> models { get; private set; }
        public IOrderPageDelegate pageDelegate { get; set; }

        public AdminOrderStatusViewModel()
        {
            models = new List<AdminOrderBaseModel>();
        }

        #region setup UI
        public OrderOverallStatus overallStatus(OrderHeaderType orderHeaderType)
        {
            return statusConverter.convertOverallStatus(orderHeaderType);
        }

        public OrderOverallStatus overallStatus(SmartOrder smartOrder)
        {
            var header = new OrderHeaderType(smartOrder);
            return overallStatus(header);
        }

        /// <summary>
        /// The list is cleared before the null check, so with no order the tab gets an empty list.
        /// </summary>
        public void setupData(SmartOrder order = null)
        {
            models.Clear();
            if (order == null)
                order = GetSmartOrder();

            if (order == null)
                return;

            var  score = GetOrderScore(order);

            models.Add(new AdminOrderTitleModel(order.totalItems,
                                                order.totalPrice,
                                                score,
                                                ShopperUtils.getTrustScore(),
                                                ShopperUtils.getTrustLabel()));
            addStatusModel(order);
        }

        private void addStatusModel(SmartOrder order)
        {
            var orderHeaderType = new OrderHeaderType(order);
            var status = orderHeaderType.GetFilterStatus();

            // Only a failed validation gets detail models; every other filter status becomes a
            // single status model.
            if (status == OrderFilterStatus.FailedValidation)
                setupFailedStatus(orderHeaderType, order);
            else
                models.Add(new AdminOrderStatusModel(status));
        }

        private void setupFailedStatus(OrderHeaderType orderHeader, SmartOrder order)
        {
            int numOfFailures = orderHeader.numOfFailures;
            ValidatorResult gaussianResult = getGaussianValidatorResult(order);

            // The gap is real weight minus gross weight from the Gaussian result, for example 1.25
            // − 1.00 = 0.25; it stays 0 when there is no Gaussian result.
            double grossWeightGap = 0;
            if (gaussianResult != null && gaussianResult is GaussianValidatorResult)
                grossWeightGap = ((gaussianResult as GaussianValidatorResult).realWeight - (gaussianResult as GaussianValidatorResult).grossWeight);

            OrderOverallStatus orderOverallStatus = overallStatus(orderHeader);
            switch (orderOverallStatus)
            {
                case OrderOverallStatus.Failed_With_Weight_Gap:
                {
                    models.Add(new AdminOrderStatusFailedModel(numOfFailures, grossWeightGap, OrderFilterStatus.FailedValidation));
                    break;
                }
                case OrderOverallStatus.Failed_Without_Weight_Gap:
                {
                    models.Add(new AdminOrderStatusFailedModel(numOfFailures, 0, OrderFilterStatus.FailedValidation));
                    break;
                }

                case OrderOverallStatus.Failed_With_Unreliable_Samples:
                {
                    models.Add(new AdminOrderStatusFailedModel(numOfFailures, grossWeightGap, OrderFilterStatus.FailedValidation));
                    models.Add(new AdminOrderStatusUnreliableSamplesModel(OrderFilterStatus.FailedValidation));
                    break;
                }
            
                case OrderOverallStatus.Failed_With_Scale_Error:
                {
                    // The scale error is taken from the last entry of the last validation's data.
                    var validationResults = orderHeader.validation.lastValidation.validationData;
                    var scaleError = validationResults[validationResults.Count - 1].scaleResponse.error;
                    models.Add(new AdminOrderStatusFailedWithScaleErrorModel(numOfFailures, scaleError, OrderFilterStatus.FailedValidation));
                    break;
                }
            }

            // Runs for every failed status after the failure model, adding a pending-approval
            // entry when any intervention is unapproved.
            var interventionModelInspector = SmartResolver.GetInstance<IInterventionModelInspector>();
            interventionModelInspector.CalculateUnapprovedInterventionCount(order);
            if (interventionModelInspector.UnapprovedInterventionCount > 0)
                models.Add(new AdminOrderStatusModel(OrderFilterStatus.PendingApproval));

            var recommendedItems = orderHeader.validation?.lastValidation?.possibleMissingItems;
            if (recommendedItems != null && recommendedItems.Count > 0)
                models.Add(new AdminOrderStatusTabRecommndedItemsModel(recommendedItems));
        }
        #endregion

        #region OrderScore

        public OrderScore GetOrderScore()
        {
            return GetOrderScore(GetSmartOrder());
        }

        /// <summary>
        /// Starts from the order's reliability score; the first WeightDataExtenderValidatorResult
        /// replaces it with its own score cast to int.
        /// </summary>
        private OrderScore GetOrderScore(SmartOrder order)
        {
            var reliability = order.score.reliability;

            if (order.validation.lastValidation?.validatorResults != null)
            {
                foreach (var validatorResult in order.validation.lastValidation?.validatorResults)
                {
                    if (validatorResult is WeightDataExtenderValidatorResult)
                    {
                        reliability = (int)validatorResult.score;
                        break;
                    }
                }
            }

            var orderScore = new OrderScore()
            {
                orderScoreTitleKey = "adminOrderStatusTabOrderScore",
                score = reliability,
            };

            return orderScore;
        }

        public ValidatorResult getGaussianValidatorResult()
        {
            return getGaussianValidatorResult(GetSmartOrder());
        }

        /// <summary>
        /// Returns the first Gaussian validator result of the last validation, or null when there
        /// is none.
        /// </summary>
        private ValidatorResult getGaussianValidatorResult(SmartOrder order)
        {
            var validatorResults = order.validation?.lastValidation?.validatorResults;

            ValidatorResult gaussianResult = null;

            if (validatorResults == null)
                return gaussianResult;
            
            foreach (var validatorResult in validatorResults)
            {
                if (validatorResult is GaussianValidatorResult)
                {
                    gaussianResult = validatorResult;
                    break;
                }
            }

            return gaussianResult;
        }
        #endregion

        #region IExecuteActionHandlerDelegate
        /// <summary>
        /// Forwards to the page's refresh; with no pageDelegate nothing runs and completion is
        /// never called.
        /// </summary>
        public void refreshOrder(Action completion)
        {
            pageDelegate?.refresh(completion);
        }
        #endregion
    }
}
