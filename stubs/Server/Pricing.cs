// Stand-in for the MivaLin back-end server: prices an order and writes it as the app's SmartOrderContract.
using System;
using System.Collections.Generic;
using System.Linq;
using Shared;
using Shared.MivaLin.Contracts.Model;

namespace MivaLin.Server
{
    public partial class Backend
    {
        static double R(double v) => Math.Round(v, 2);

        /// <summary>Unit price of a line: the operator's override, else the catalogue price less the markdown.</summary>
        public static double UnitPrice(Line l) => l.priceOverride ?? R(l.item.price * (1 - l.item.markdownPercent / 100));

        /// <summary>Gross price of a line: by weight (price per kg times kg) or by quantity; the parts of a
        /// bundle are priced by the bundle itself.</summary>
        public static double Gross(Line l) =>
            l.bundleId != null ? 0 : R(l.item.type == ScannedItemTypeContract.WEIGHTED ? UnitPrice(l) * l.weight : UnitPrice(l) * l.quantity);

        public static double Deposit(Line l) => (l.item.deposit?.price ?? 0) * l.quantity;

        /// <summary>Bundle promotions ("minimumQuantity for discountedPrice") over all lines of the same item.</summary>
        List<PriceReductionRewardContract> Rewards(Order o, Func<Line, ScannedItemContract> item) =>
            o.lines.Where(l => l.item.promotion != null && l.bundleId == null && l.priceOverride == null).GroupBy(l => l.item.barcode).Select(g =>
            {
                var promo = g.First().item.promotion;
                int sets = (int)(g.Sum(l => l.quantity) / Math.Max(1, promo.minimumQuantity));
                double reduction = R(sets * (promo.minimumQuantity * g.First().item.price - promo.discountedPrice));
                return sets > 0 && reduction > 0 ? new PriceReductionRewardContract { reductionPrice = reduction, relatedPormotion = promo, relatedItems = g.Select(item).ToList() } : null;
            }).Where(r => r != null).ToList();

        public (double gross, double discount, double total, int count) Totals(Order o)
        {
            // the shopper's own bags (ShoppingBag: a weight, no price) are not charged; packs are sold as items
            double gross = o.lines.Sum(l => Gross(l) + Deposit(l)) + o.bundles.Sum(b => b.price ?? 0);
            double discount = Rewards(o, l => null).Sum(r => r.reductionPrice);
            int count = o.lines.Where(l => l.bundleId == null).Sum(l => l.item.type == ScannedItemTypeContract.WEIGHTED ? 1 : l.quantity) + o.bundles.Count;
            return (R(gross), R(discount), R(gross - discount), count);
        }

        public ScannedItemContract ItemContract(Line l)
        {
            ScannedItemContract c = l.item.giftCard ? new OnlineScannedItemContract { activationCode = l.activationCode }
                                  : l.bundleId != null ? new BundledScannedItemContract { bundleId = l.bundleId } : new ScannedItemContract();
            double unit = UnitPrice(l), gross = Gross(l), deposit = Deposit(l);
            c.id = l.id; c.itemId = l.item.itemId; c.scannedBarcode = l.scannedBarcode; c.barcodeType = l.barcodeType;
            // only an item sold by weight carries its weight (the app reads a weight as "sold by weight")
            c.quantity = l.quantity; c.weight = l.item.type == ScannedItemTypeContract.WEIGHTED ? l.weight : 0; c.type = l.item.type; c.tagged = l.item.tagged; c.ageRestrictionValue = l.item.ageRestriction;
            c.depositItem = l.item.deposit; c.hasDeposit = l.item.deposit != null; c.entryMethod = l.entryMethod; c.actions = l.actions;
            c.promotions = l.item.promotion == null ? null : new List<PromotionContract> { l.item.promotion };
            c.salePrice = new SalePriceContract(unit, gross, R(gross + deposit), l.priceOverride != null, gross, deposit, 0, 0, l.item.price);
            c.description = new ItemDescriptionContract(l.item.description, l.item.description);
            c.identifiers = new List<ItemIdentifierContract> { new ItemIdentifierContract(null, l.item.barcode) };
            c.weightSignature = WeightSignature(l.item);
            return c;
        }

        /// <summary>The item's weight signature (item info): its samples (the seed's weightSignatures and those taken
        /// since), their count, average and standard deviation in kg; none for an item never sampled.</summary>
        WeightSignatureDataExtenderContract WeightSignature(SeedItem item)
        {
            if (!samples.TryGetValue(item.itemId ?? "", out var all)) return null;
            var (count, avg, sd) = Stats(all);
            return new WeightSignatureDataExtenderContract(count.ToString(), all.ToList(), Math.Round(avg, 4), Math.Round(sd, 4), ReliabilityContract.NONE);
        }

        /// <summary>The count, mean and standard deviation (kg) of the samples that are not outliers; zeros for none.</summary>
        public static (int count, double avg, double sd) Stats(IEnumerable<SampleContract> samples)
        {
            var valid = samples.Where(s => !s.outlier).ToList();
            if (valid.Count == 0) return (0, 0, 0);
            double avg = valid.Average(s => s.weight);
            return (valid.Count, avg, Math.Sqrt(valid.Average(s => (s.weight - avg) * (s.weight - avg))));
        }

        public ShopperContract ShopperContract(SeedShopper s) => s == null ? null :
            new ShopperContract(s.id, s.customerId, false, s.approvedEula, orders.Values.Any(x => x.shopper == s && x.status == OrderStatusContract.Paid),
                                orders.Values.Count(x => x.shopper == s) > 1, s.name, null,
                                new ShopperReliabilityContract { score = s.tracked ? 0 : 80, label = s.tracked ? TrustLabelContract.POOR : TrustLabelContract.GOOD }, s.tracked);

        public CartContract CartContract(SeedCart c) => new CartContract { id = c.id, barcode = c.barcode, weight = c.weight, store = Store(c.storeId), type = c.type };

        public SmartOrderContract OrderContract(Order o)
        {
            var t = Totals(o);
            var device = DeviceById(o.deviceId);
            var bags = o.bags.Select(b => (bag: seed.bags.FirstOrDefault(x => x.id == b.Key), n: b.Value)).Where(b => b.bag != null).Select(b => new ScannedShoppingBagContract
            {
                id = b.bag.id, barcode = b.bag.barcode, description = b.bag.description, iconName = b.bag.iconName, weight = b.bag.weight,
                scannedBarcode = b.bag.barcode, quantity = b.n, entryMethod = new BarcodeEntryMethodContract(BarcodeEntryActionContract.SELECTED, BarcodeEntryReasonContract.ORDER)
            }).ToList();
            var validation = new ValidationContract(o.validations.ToArray(), o.validations.LastOrDefault(), o.validations.Count, o.validationOverride);
            return new SmartOrderContract(o.id, o.paidFrom, null, ShopperContract(o.shopper),
                device == null ? null : new AndroidDeviceContract(device.id, device.uuid, null, device.appVersion, o.shopper?.customerId),
                Store(o.storeId), o.cartIds.Select(id => seed.carts.FirstOrDefault(c => c.id == id)).Where(c => c != null).Select(CartContract).ToList(),
                o.lines.Select(ItemContract).ToList(), t.total, t.gross, t.discount, t.count, o.status, o.checkoutTime,
                new ScoreContract(o.shopper?.tracked == true ? 0 : 80), Rewards(o, ItemContract), validation,
                o.interventions, bags, o.bundles);
        }

        public OrderHeaderTypeContract HeaderContract(Order o) => new OrderHeaderTypeContract
        {
            id = o.id, status = o.status, totalPrice = Totals(o).total, totalItems = Totals(o).count, isActive = IsOpen(o),
            validationAttempts = o.validations.Count, hasInterventions = o.interventions.Any(i => i.approvalRequired && !i.approved),
            lastValidationSuccessful = o.validations.LastOrDefault()?.isSuccessfull
        };

        public OrderResponse Reply(Order o, List<ItemErrorContract> itemErrors = null) => Reply<OrderResponse>(o, itemErrors);

        public T Reply<T>(Order o, List<ItemErrorContract> itemErrors = null, ResponseHeader header = null) where T : OrderResponse, new() =>
            new T { header = header ?? new ResponseHeader { status = ResponseStatus.Ok }, order = o == null ? null : OrderContract(o), itemErrors = itemErrors };

        public static ResponseHeader Warning(int code, string message) =>
            new ResponseHeader { status = ResponseStatus.Warning, code = code, level = ExceptionLevel.Warning, message = message, description = message };
    }
}
