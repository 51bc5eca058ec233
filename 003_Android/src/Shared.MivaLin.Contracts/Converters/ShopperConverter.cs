/*
 * Converts shoppers between the wire contract and the model, including the trust label, the
 * reliability score and the data extenders. The data extender converter is resolved from
 * SmartResolver when the converter is built, and both directions use it. Anonymous shoppers are
 * told apart by the AnonymousShopperContract runtime type on the way in, and by the isAnonymous
 * flag on the way out. The Tracked label is carried as a separate boolean on the contract, not as
 * a contract label value.
 */
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ShopperConverter
    {
        private IShopperDataExtenderConverter shopperDataExtenderConverter;

        /// <summary>
        /// The extender converter is resolved once at construction, so
        /// IShopperDataExtenderConverter must already be registered when a ShopperConverter is
        /// created.
        /// </summary>
        public ShopperConverter()
        {
            shopperDataExtenderConverter = SmartResolver.GetInstance<IShopperDataExtenderConverter>();
        }

        public Shopper Convert(ShopperContract shopperContract)
        {
            if (shopperContract == null)
            {
                return null;
            }

            // a tracked shopper is labelled Tracked whatever its reliability label
            var trustLabel = shopperContract.tracked == true ? TrustLabel.Tracked : Convert(shopperContract.reliability?.label);

            // Missing nullable fields fall back to defaults: id and score become 0, and blocked
            // and hasPaidTransaction become false. Anonymity is taken from the contract's runtime
            // type, not from a field.
            return new Shopper(shopperContract.id ?? 0,
                               shopperContract.name,
                               shopperContract.customerId,
                               shopperDataExtenderConverter.Convert(shopperContract.dataExtenders),
                               shopperContract.approvedEula,
                               trustLabel,
                               shopperContract.reliability?.score ?? 0,
                               shopperContract.blocked ?? false,
                               shopperContract.hasPaidTransaction ?? false,
                               shopperContract is AnonymousShopperContract);
        }

        /// <summary>
        /// The score is narrowed to int by an explicit cast. Tracked is sent as a boolean, while
        /// the label goes through the reverse enum mapping; since that mapping has no Tracked case,
        /// a tracked shopper is sent with label ClientUnknown and tracked true. Reading that
        /// contract back restores Tracked, because the tracked flag is checked first.
        /// </summary>
        public ShopperContract Convert(Shopper shopper)
        {
            if (shopper == null)
            {
                return null;
            }

            var reliability = new ShopperReliabilityContract();
            reliability.score = (int)shopper.trustLevelScore;
            reliability.label = Convert(shopper.trustLabel);
            var dataExtenders = shopperDataExtenderConverter.Convert(shopper.dataExtenders);
            var tracked = shopper.trustLabel == TrustLabel.Tracked;

            // An anonymous shopper becomes an AnonymousShopperContract, which is the type the
            // contract-to-model Convert checks to set isAnonymous on the way back.
            if (shopper.isAnonymous)
            {
                return new AnonymousShopperContract(shopper.id, shopper.customerId, shopper.blocked, shopper.approvedEula,
                                                    shopper.hasPaidTransaction, false, shopper.name, dataExtenders, reliability, tracked);
            }
            return new ShopperContract(shopper.id, shopper.customerId, shopper.blocked, shopper.approvedEula,
                                       shopper.hasPaidTransaction, false, shopper.name, dataExtenders, reliability, tracked);
        }

        /// <summary>
        /// A null label, as when reliability is missing, does not match any case and falls to the
        /// default, so it becomes ClientUnknown, as does any unlisted contract label.
        /// </summary>
        private TrustLabel Convert(TrustLabelContract? label)
        {
            switch (label)
            {
                case TrustLabelContract.EXCELLENT:
                    return TrustLabel.Excellent;
                case TrustLabelContract.GOOD:
                    return TrustLabel.Good;
                case TrustLabelContract.AVERAGE:
                    return TrustLabel.Average;
                case TrustLabelContract.POOR:
                    return TrustLabel.Poor;
                case TrustLabelContract.NEW_USER:
                    return TrustLabel.NewUser;
                default:
                    return TrustLabel.ClientUnknown;
            }
        }

        /// <summary>
        /// Tracked and any other unlisted model label map to ClientUnknown; callers that need
        /// tracking must read the separate tracked flag.
        /// </summary>
        private TrustLabelContract Convert(TrustLabel label)
        {
            switch (label)
            {
                case TrustLabel.Excellent:
                    return TrustLabelContract.EXCELLENT;
                case TrustLabel.Good:
                    return TrustLabelContract.GOOD;
                case TrustLabel.Average:
                    return TrustLabelContract.AVERAGE;
                case TrustLabel.Poor:
                    return TrustLabelContract.POOR;
                case TrustLabel.NewUser:
                    return TrustLabelContract.NEW_USER;
                default:
                    return TrustLabelContract.ClientUnknown;
            }
        }
    }
}
