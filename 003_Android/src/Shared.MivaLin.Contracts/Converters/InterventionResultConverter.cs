/*
 * Maps intervention results in both directions between the wire contract types and the model
 * types. Each single-item Convert picks the target subtype by testing the runtime type of its
 * input against a fixed chain of known subtypes. Only the age-restriction, scanning-error and
 * shopping-bag variants carry extra data; any unmatched input becomes the abstract base type. The
 * common fields are then copied onto whichever object was built. The list overloads call the
 * single-item versions and drop null results. Nested scanned items, product scanning errors and
 * shopping bags are delegated to three helper converters that the constructor creates once and
 * that every call shares.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class InterventionResultConverter
    {
        /// <summary>
        /// The three helper converters are created once in the constructor and reused by every call
        /// on this instance.
        /// </summary>
        private ScannedItemsConverter scannedItemsConverter;
        private ProductScanningErrorConverter productScanningErrorConverter;
        private ShoppingBagConverter shoppingBagConverter;

        public InterventionResultConverter()
        {
            scannedItemsConverter = new ScannedItemsConverter();
            productScanningErrorConverter = new ProductScanningErrorConverter();
            shoppingBagConverter = new ShoppingBagConverter();
        }

        /// <summary>
        /// Returns null for a null list rather than an empty one. Null entries are skipped, because
        /// the single-item Convert returns null for them, so a list of [a, null, b] converts to two
        /// results.
        /// </summary>
        public List<AbstractInterventionResult> Convert(List<AbstractInterventionResultContract> interventionResultContracts)
        {
            if (interventionResultContracts == null)
            {
                return null;
            }

            List<AbstractInterventionResult> interventionResults = new List<AbstractInterventionResult>();
            foreach (var interventionResultContract in interventionResultContracts)
            {
                var interventionResult = Convert(interventionResultContract);
                if (interventionResult != null)
                {
                    interventionResults.Add(interventionResult);
                }
            }

            return interventionResults;
        }

        /// <summary>
        /// Mirrors the contract-to-model list conversion: a null list stays null, and null entries
        /// are dropped instead of being kept as nulls.
        /// </summary>
        public List<AbstractInterventionResultContract> Convert(List<AbstractInterventionResult> interventionResults)
        {
            if (interventionResults == null)
            {
                return null;
            }

            List<AbstractInterventionResultContract> interventionResultContracts = new List<AbstractInterventionResultContract>();
            foreach (var interventionResult in interventionResults)
            {
                var interventionResultContract = Convert(interventionResult);
                if (interventionResultContract != null)
                {
                    interventionResultContracts.Add(interventionResultContract);
                }
            }

            return interventionResultContracts;
        }

        /// <summary>
        /// The subtype is chosen by the first type test that matches, so if one contract type ever
        /// derives from another, the branch order decides which one is used. A contract type that
        /// is not listed here still converts, but becomes a plain AbstractInterventionResult that
        /// holds only the common fields copied below.
        /// </summary>
        public AbstractInterventionResult Convert(AbstractInterventionResultContract contract)
        {
            if (contract == null)
            {
                return null;
            }

            AbstractInterventionResult result;
            if (contract is AgeRestrictionApprovalInterventionResultContract ageRestriction)
            {
                result = new AgeRestrictionApprovalInterventionResult(ageRestriction.age);
            }
            else if (contract is ScanningErrorsInterventionResultContract scanningErrors)
            {
                // This resolves to the private product-scanning-error list overload because of the
                // argument's static type, so nulls inside this list are passed on rather than
                // filtered.
                result = new ScanningErrorsInterventionResult(Convert(scanningErrors.productScanningErrors));
            }
            else if (contract is ShoppingBagInterventionResultContract shoppingBag)
            {
                // The shopping bag converter uses lower-case method names; convert here is paired
                // with convertToScannedShoppingBags for the reverse direction.
                result = new ShoppingBagInterventionResult(shoppingBagConverter.convert(shoppingBag.scannedShoppingBags));
            }
            else if (contract is PackageInterventionResultContract)
            {
                result = new PackageInterventionResult();
            }
            else if (contract is CustomerNotFoundInterventionResultContract)
            {
                result = new CustomerNotFoundInterventionResult();
            }
            else if (contract is ItemExpiredInterventionResultContract)
            {
                result = new ItemExpiredInterventionResult();
            }
            else if (contract is ItemNotFoundInterventionResultContract)
            {
                result = new ItemNotFoundInterventionResult();
            }
            else if (contract is ItemUnknownErrorInterventionResultContract)
            {
                result = new ItemUnknownErrorInterventionResult();
            }
            else if (contract is NotificationInterventionResultContract)
            {
                result = new NotificationInterventionResult();
            }
            else if (contract is OperatorApprovalInterventionResultContract)
            {
                result = new OperatorApprovalInterventionResult();
            }
            else if (contract is ProblematicItemsInterventionResultContract)
            {
                result = new ProblematicItemsInterventionResult();
            }
            else if (contract is RiskyItemApprovalInterventionResultContract)
            {
                result = new RiskyItemApprovalInterventionResult();
            }
            else if (contract is SecurityTagRemovalInterventionResultContract)
            {
                result = new SecurityTagRemovalInterventionResult();
            }
            else if (contract is TrackedShopperInterventionResultContract)
            {
                result = new TrackedShopperInterventionResult();
            }
            else
            {
                result = new AbstractInterventionResult();
            }

            // The common fields are copied after the subtype is built, so every branch, including
            // the fallback, carries id, name, approval state, order, arguments and trigger flags.
            result.id = contract.id;
            result.name = contract.name;
            result.approved = contract.approved;
            result.approverId = contract.approverId;
            result.message = contract.message;
            result.orderId = contract.orderId;
            // Nested scanned items are converted only when present; a null list stays null instead
            // of becoming empty.
            result.scannedItems = contract.scannedItems == null ? null : scannedItemsConverter.Convert(contract.scannedItems);
            result.arguments = contract.arguments;
            result.approvalRequired = contract.approvalRequired;
            result.triggered = contract.triggered;
            return result;
        }

        /// <summary>
        /// Reverses the contract-to-model mapping with the same branch order, so a result converts
        /// back to the matching contract subtype. An unlisted model subtype falls back to the
        /// abstract contract and keeps only the common fields.
        /// </summary>
        public AbstractInterventionResultContract Convert(AbstractInterventionResult result)
        {
            if (result == null)
            {
                return null;
            }

            AbstractInterventionResultContract contract;
            if (result is AgeRestrictionApprovalInterventionResult ageRestriction)
            {
                contract = new AgeRestrictionApprovalInterventionResultContract() { age = ageRestriction.age };
            }
            else if (result is ScanningErrorsInterventionResult scanningErrors)
            {
                contract = new ScanningErrorsInterventionResultContract() { productScanningErrors = Convert(scanningErrors.productScanningErrors) };
            }
            else if (result is ShoppingBagInterventionResult shoppingBag)
            {
                contract = new ShoppingBagInterventionResultContract() { scannedShoppingBags = shoppingBagConverter.convertToScannedShoppingBags(shoppingBag.scannedShoppingBags) };
            }
            else if (result is PackageInterventionResult)
            {
                contract = new PackageInterventionResultContract();
            }
            else if (result is CustomerNotFoundInterventionResult)
            {
                contract = new CustomerNotFoundInterventionResultContract();
            }
            else if (result is ItemExpiredInterventionResult)
            {
                contract = new ItemExpiredInterventionResultContract();
            }
            else if (result is ItemNotFoundInterventionResult)
            {
                contract = new ItemNotFoundInterventionResultContract();
            }
            else if (result is ItemUnknownErrorInterventionResult)
            {
                contract = new ItemUnknownErrorInterventionResultContract();
            }
            else if (result is NotificationInterventionResult)
            {
                contract = new NotificationInterventionResultContract();
            }
            else if (result is OperatorApprovalInterventionResult)
            {
                contract = new OperatorApprovalInterventionResultContract();
            }
            else if (result is ProblematicItemsInterventionResult)
            {
                contract = new ProblematicItemsInterventionResultContract();
            }
            else if (result is RiskyItemApprovalInterventionResult)
            {
                contract = new RiskyItemApprovalInterventionResultContract();
            }
            else if (result is SecurityTagRemovalInterventionResult)
            {
                contract = new SecurityTagRemovalInterventionResultContract();
            }
            else if (result is TrackedShopperInterventionResult)
            {
                contract = new TrackedShopperInterventionResultContract();
            }
            else
            {
                contract = new AbstractInterventionResultContract();
            }

            contract.id = result.id;
            contract.name = result.name;
            contract.approved = result.approved;
            contract.approverId = result.approverId;
            contract.message = result.message;
            contract.orderId = result.orderId;
            // In this direction the scanned items converter returns a wrapper object, so the
            // contract takes the list out of its scannedItemContracts property.
            contract.scannedItems = result.scannedItems == null ? null : scannedItemsConverter.Convert(result.scannedItems).scannedItemContracts;
            contract.arguments = result.arguments;
            contract.approvalRequired = result.approvalRequired;
            contract.triggered = result.triggered;
            return contract;
        }

        /// <summary>
        /// Unlike the public list overloads, this one does not drop nulls: each element, including
        /// a null, is handed to the product scanning error converter, and whatever it returns is
        /// added.
        /// </summary>
        private List<ProductScanningError> Convert(List<ProductScanningErrorContract> productScanningErrorContracts)
        {
            if (productScanningErrorContracts == null)
            {
                return null;
            }

            List<ProductScanningError> productScanningErrors = new List<ProductScanningError>();
            foreach (var productScanningErrorContract in productScanningErrorContracts)
            {
                productScanningErrors.Add(productScanningErrorConverter.Convert(productScanningErrorContract));
            }

            return productScanningErrors;
        }

        /// <summary>
        /// Also adds every converted element without a null check, so the output list always has
        /// the same length as the input list.
        /// </summary>
        private List<ProductScanningErrorContract> Convert(List<ProductScanningError> productScanningErrors)
        {
            if (productScanningErrors == null)
            {
                return null;
            }

            List<ProductScanningErrorContract> productScanningErrorContracts = new List<ProductScanningErrorContract>();
            foreach (var productScanningError in productScanningErrors)
            {
                productScanningErrorContracts.Add(productScanningErrorConverter.Convert(productScanningError));
            }

            return productScanningErrorContracts;
        }
    }
}
