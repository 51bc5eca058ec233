// Stand-in for the MivaLin back-end server: the seed data (stores, catalogue, carts, operators, boxes) and the
// in-memory state (devices, tokens, shoppers, orders, samples), with the pricing of an order.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Shared;
using Shared.MivaLin.Contracts;
using Shared.MivaLin.Contracts.Model;

namespace MivaLin.Server
{
    // ---- seed data (seed.json) ----
    public class Seed
    {
        public SeedConfig config; public List<StoreContract> stores; public List<SeedCart> carts; public List<DepartmentContract> departments;
        public List<SeedItem> items; public List<SeedBag> bags; public List<SeedOperator> operators; public List<SeedBox> boxes;
        public List<ReasonTypeContract> overrideReasons; public List<SeedSignature> weightSignatures; public List<SeedShopper> shoppers;
    }
    public class SeedConfig
    {
        public string minAppVersion, eulaVersion, pubSubHost, pubSubUser, pubSubPassword; public int pubSubPort, maxCartNum;
        public double weightTolerance; public bool allowSplitBill;
        public int maxLogSize = 500000; public bool sendLogsToStorageEnabled = true; public bool shouldUpdateHhdVersion; public string apkInstallationPath;
    }
    public class SeedCart { public long id, storeId; public string barcode; public CartTypeContract type; public double weight; }
    public class SeedItem
    {
        public string barcode, itemId, description, weightPrefix, markdownOf; public ScannedItemTypeContract type = ScannedItemTypeContract.UNIT;
        public double price, unitWeight, maxWeight, ageRestriction, markdownPercent; public long? departmentId; public bool tagged, giftCard, bag;
        public DepositContract deposit; public PromotionContract promotion; public List<string> linked; public List<string> bundle;
    }
    public class SeedBag { public long id; public string barcode, description, iconName; public double weight, price; }
    public class SeedOperator { public long id; public string userName, name, pinCode; public bool disabled; public List<RoleContract> roles; public List<long> storeIds; }
    public class SeedBox { public long id, storeId; public string barcode, description; public double? weight; public bool online = true; }
    public class SeedSignature { public string itemId; public List<double> samples; }
    public class SeedShopper { public long id; public string customerId, name, approvedEula; public bool tracked; }

    // ---- state ----
    public class Session { public string token; public Device device; public SeedOperator op; }
    public class Device { public long id; public string uuid, appVersion, deviceType, token; public long? orderId; }
    public class Line
    {
        public long id; public SeedItem item; public string scannedBarcode; public BarcodeTypeContract? barcodeType; public int quantity; public double weight;
        public double? priceOverride; public BarcodeEntryMethodContract entryMethod; public List<ActionContract> actions = new List<ActionContract>();
        public string activationCode; public long? bundleId;
    }
    public class Order
    {
        public long id, deviceId, storeId; public OrderStatusContract status = OrderStatusContract.Active; public SeedShopper shopper;
        public List<Line> lines = new List<Line>(); public List<long> cartIds = new List<long>(); public Dictionary<long, int> bags = new Dictionary<long, int>();
        public List<BundleContract> bundles = new List<BundleContract>(); public List<AbstractInterventionResultContract> interventions = new List<AbstractInterventionResultContract>();
        public List<ValidationDetailsContract> validations = new List<ValidationDetailsContract>(); public ActionContract validationOverride;
        public long? checkoutTime, operatorId, paidFrom; public SmartOrderRateDto rate; public bool pushed, rescanned; public GenerateInvoiceRequest invoiceData;
        public string box;   // the wave box of the last validation
    }

    public partial class Backend
    {
        public readonly Seed seed; public readonly Push push;
        public readonly Dictionary<string, Session> tokens = new Dictionary<string, Session>();
        public readonly Dictionary<string, Device> devices = new Dictionary<string, Device>();
        public readonly Dictionary<long, Order> orders = new Dictionary<long, Order>();
        public readonly Dictionary<string, List<SampleContract>> samples = new Dictionary<string, List<SampleContract>>();
        /// <summary>Until then the store's network is down: every request but the one that says so is cut off.</summary>
        public DateTime networkDownUntil;
        public readonly HashSet<string> managerApprovals = new HashSet<string>();
        long nextId = 1000;

        public Backend(string dataFile, Push push)
        {
            seed = JsonConvert.DeserializeObject<Seed>(File.ReadAllText(dataFile));
            this.push = push;
            if (seed.config.pubSubPort > 0) push.Port = seed.config.pubSubPort;   // the port the app is told to consume from
            foreach (var s in seed.weightSignatures ?? new List<SeedSignature>())
                samples[s.itemId] = s.samples.Select(w => new SampleContract(NextId(), w, null, s.itemId, false, Now())).ToList();
        }

        public long NextId() => ++nextId;
        public static long Now() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        public Session Authorize(string header, Access access)
        {
            if (access == Access.Anyone) return null;
            Session session = null;
            if (header != null && header.StartsWith("Bearer ")) tokens.TryGetValue(header.Substring(7).Trim(), out session);
            if (session == null) throw new ApiError(401, 401, "unauthorized");
            if (access == Access.Operator && session.op == null) throw new ApiError(403, 416, "operator token required");
            return session;
        }

        public string NewToken(Device device, SeedOperator op)
        {
            var token = Guid.NewGuid().ToString("N");
            tokens[token] = new Session { token = token, device = device, op = op };
            return token;
        }

        // ---- lookups ----
        public Order OrderOf(long? id)
        {
            if (id == null || !orders.TryGetValue(id.Value, out var order)) throw new ApiError(200, 202, "order does not exist");
            return order;
        }
        public Order ActiveOrder(Device device) => device?.orderId != null && orders.TryGetValue(device.orderId.Value, out var o) && IsOpen(o) ? o : null;
        public static bool IsOpen(Order o) => o.status == OrderStatusContract.Active || o.status == OrderStatusContract.Validated || o.status == OrderStatusContract.Pending || o.status == OrderStatusContract.Locked;
        public Device DeviceById(long id) => devices.Values.FirstOrDefault(d => d.id == id);
        public SeedCart Cart(string barcode) => seed.carts.FirstOrDefault(c => c.barcode == barcode);
        public StoreContract Store(long id) => seed.stores.FirstOrDefault(s => s.id == id);
        public SeedBox Box(string idOrBarcode) => seed.boxes.FirstOrDefault(b => b.id.ToString() == idOrBarcode || b.barcode == idOrBarcode);
        public SeedShopper Shopper(string customerId)
        {
            var shopper = seed.shoppers.FirstOrDefault(s => s.customerId == customerId);
            if (shopper == null) seed.shoppers.Add(shopper = new SeedShopper { id = NextId(), customerId = customerId });
            return shopper;
        }

        /// <summary>Finds the catalogue item of a barcode, and the weight a weight-embedding barcode carries
        /// (prefix of the item, then five digits of grams, then a check digit).</summary>
        public (SeedItem item, double? weight) Find(string barcode)
        {
            if (barcode == null) return (null, null);
            var item = seed.items.FirstOrDefault(i => i.barcode == barcode);
            if (item != null) return (item, null);
            // a bag's barcode is the legacy pack (/maintenance/find/packs), sold as an item at its price
            if (seed.bags.FirstOrDefault(x => x.barcode == barcode) is SeedBag bag)
                return (new SeedItem { barcode = bag.barcode, itemId = "BAG-" + bag.id, description = bag.description, type = ScannedItemTypeContract.PACKAGE, price = bag.price, unitWeight = bag.weight }, null);
            item = seed.items.FirstOrDefault(i => i.weightPrefix != null && barcode.Length == i.weightPrefix.Length + 6 && barcode.StartsWith(i.weightPrefix));
            if (item != null && int.TryParse(barcode.Substring(item.weightPrefix.Length, 5), out var grams)) return (item, grams / 1000.0);
            return (null, null);
        }

        public Order NewOrder(Device device, long storeId)
        {
            var order = new Order { id = NextId(), deviceId = device?.id ?? 0, storeId = storeId };
            orders[order.id] = order;
            if (device != null) device.orderId = order.id;
            return order;
        }

        /// <summary>Expected weight of the cart contents in kg: weighed lines by their weight, the others by the
        /// item's unit weight times the quantity, plus the bags; the cart's own tare is added by the caller.</summary>
        public double ExpectedWeight(Order o) =>
            o.lines.Sum(l => l.item.type == ScannedItemTypeContract.WEIGHTED ? l.weight : l.item.unitWeight * l.quantity)
            + o.bags.Sum(b => (seed.bags.FirstOrDefault(x => x.id == b.Key)?.weight ?? 0) * b.Value);

        public double CartsTare(Order o) => o.cartIds.Sum(id => seed.carts.FirstOrDefault(c => c.id == id)?.weight ?? 0);
    }
}
