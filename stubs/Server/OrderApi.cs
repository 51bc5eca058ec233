// Stand-in for the MivaLin back-end server: the order — carts, items, bags, validation at the exit, push to the
// POS, payment (the POS stand-in call), history, invoice, rating, lookup, recovery and sync.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Shared;
using Shared.MivaLin.Contracts;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;
using Shared.MivaLin.Tools.Barcoder;
using com.mivalin.devices.api;
using static MivaLin.Server.Program;

namespace MivaLin.Server
{
    public static class OrderApi
    {
        const string V4 = "/services/v4";

        public static void Register(Backend b)
        {
            Map("POST", V4 + "/order/scan/cart", Access.Device, r => ScanCart(b, r));
            Map("POST", V4 + "/cart/remove", Access.Device, r =>
            {
                var order = b.OrderOf(r.Long("orderId"));
                if (r.Body["removeAll"]?.Value<bool>() == true) order.cartIds.Clear(); else order.cartIds.Remove(r.Long("cartId") ?? 0);
                return b.Reply(order);
            });
            Map("POST", V4 + "/order/scan/item", Access.Device, r => ScanItem(b, r));
            Map("POST", V4 + "/order/scan/item/admin", Access.Operator, r => ScanItem(b, r));
            Map("POST", V4 + "/order/delete/item", Access.Device, r =>
            {
                var q = r.As<RemoveMultipleItemsRequest>();
                var order = Editable(b, q.orderId);
                if (q.removeAll) { order.lines.Clear(); order.bundles.Clear(); }
                foreach (var x in q.scannedItemTypes ?? new List<RemoveItemRequest>())
                {
                    var line = order.lines.FirstOrDefault(l => x.scannedItemId != null && l.id == x.scannedItemId) ?? order.lines.LastOrDefault(l => l.scannedBarcode == x.barcode && l.bundleId == null);
                    if (line == null) continue;
                    line.quantity -= Math.Max(1, x.quantity);
                    if (line.quantity <= 0 || line.item.type == ScannedItemTypeContract.WEIGHTED) order.lines.Remove(line);
                }
                // an intervention whose items are all gone (e.g. the refused age check's wine) no longer waits
                order.interventions.RemoveAll(i => i.scannedItems?.Count > 0 && i.scannedItems.All(x => !order.lines.Any(l => l.id == x.id)));
                return b.Reply(order);
            });
            Map("POST", V4 + "/order/delete/bundleitem", Access.Device, r =>
            {
                var order = Editable(b, r.Long("orderId"));
                var bundleId = r.Long("bundleId");
                order.lines.RemoveAll(l => l.bundleId == bundleId);
                order.bundles.RemoveAll(x => x.id == bundleId);
                return b.Reply(order);
            });
            // an item sold by department: the price the operator keys in, recorded as a department sale
            Map("POST", "/services/v5/order/scan/departmentitem", Access.Device, r =>
            {
                var q = r.As<DepartmentItemRequest>();
                var order = Editable(b, q.orderId);
                var department = b.seed.departments.FirstOrDefault(d => d.id == q.departmentId) ?? throw new ApiError(200, 101, "department not found");
                var item = new SeedItem { barcode = q.barcode ?? "DEP-" + department.id, itemId = q.itemId ?? "DEP-" + department.id, description = department.name, type = ScannedItemTypeContract.DEPARTMENT, price = q.price, departmentId = department.id };
                var line = new Line { id = b.NextId(), item = item, scannedBarcode = item.barcode, quantity = Math.Max(1, q.quantity), entryMethod = q.entryMethod };
                line.actions.Add(new ActionContract(ActionNameContract.DepartmentSale, department.name, User(b, q.userId)));
                order.lines.Add(line);
                return b.Reply(order);
            });
            Map("POST", V4 + "/order/delete/departmentitem", Access.Device, r =>
            {
                var q = r.As<DepartmentItemRequest>();
                var order = Editable(b, q.orderId);
                var line = order.lines.LastOrDefault(l => l.item.type == ScannedItemTypeContract.DEPARTMENT && (l.item.itemId == q.itemId || l.scannedBarcode == q.barcode || l.item.departmentId == q.departmentId));
                if (line != null) order.lines.Remove(line);
                return b.Reply(order);
            });
            Map("POST", V4 + "/bag/add", Access.Device, r => Bags(b, r, +1));
            Map("POST", V4 + "/bag/delete", Access.Device, r => Bags(b, r, -1));
            // the weights are worked out at the exit validation; this returns the order as it stands
            Map("POST", V4 + "/order/calculateweight", Access.Device, r => b.Reply(b.OrderOf(r.Long("orderId"))));

            // lookup: the order asked for (202 when there is none), else the device's open order (an empty reply
            // when it has none: the app reads a null order as "no order yet")
            Func<Req, object> lookup = r =>
            {
                var id = r.Long("orderId");
                var order = id != null ? b.OrderOf(id) : b.ActiveOrder(b.DeviceById(r.Long("deviceId") ?? 0) ?? r.Session.device);
                return order == null && id != null ? throw new ApiError(200, 202, "order does not exist") : b.Reply(order);
            };
            Map("POST", V4 + "/order/lookup", Access.Device, lookup);
            Map("POST", "/services/order/lookup", Access.Device, lookup);
            // take over an order on this device: the order barcode carries the order id
            Map("POST", V4 + "/order/scan", Access.Device, r => TakeOver(b, Digits(OrderIdIn(r.Str("barcode"))), r.Long("deviceId"), r.Session));
            Map("POST", "/services/v2/order/recovery", Access.Device, r => TakeOver(b, r.Long("orderId"), r.Long("deviceId"), r.Session));
            Map("POST", V4 + "/order/sync", Access.Device, r => Sync(b, r));

            Map("POST", V4 + "/mobile/order/validate", Access.Device, r => Validate(b, r));
            Map("POST", V4 + "/order/validate", Access.Device, r => SdkValidate(b, r));
            Map("POST", V4 + "/mobile/releaseorder", Access.Device, r =>
            {
                var order = b.OrderOf(r.Long("orderId"));
                if (order.status != OrderStatusContract.Paid) order.status = OrderStatusContract.Released;
                var device = b.DeviceById(order.deviceId);
                if (device?.orderId == order.id) device.orderId = null;
                return b.Reply(order);
            });
            Map("POST", V4 + "/order/unlock", Access.Operator, r =>
            {
                var order = b.OrderOf(r.Long("orderId"));
                if (order.status == OrderStatusContract.Locked) order.status = OrderStatusContract.Active;
                return b.Reply(order);
            });

            // push to the POS: the items to pay now (a split bill names fewer than the order holds)
            Map("POST", V4 + "/order/post", Access.Device, r =>
            {
                var order = b.OrderOf(r.Long("orderId"));
                if (order.status == OrderStatusContract.Paid) throw new ApiError(200, 204, "order already paid");
                RefuseWhileInterventionsWait(order);
                var details = r.Body["itemDetails"] as JArray;
                if (details == null || details.Count == 0) split.Remove(order.id);   // no items named: the whole order
                else split[order.id] = details.Select(x => (barcode: (string)x["barcode"],
                    // what the split bill moved to the second payment (splittedQuantity) waits for it
                    qty: (int)x["quantity"] - (((x["dataExtenderTypes"] as JArray)?.Select(d => (int?)d["splittedQuantity"]).FirstOrDefault(v => v > 0)) ?? 0))).ToList();
                order.status = OrderStatusContract.Pending; order.pushed = true;
                // the order's own device knows it pushed; another device (staff) pushing it tells the shopper's device
                if (r.Session?.device?.id != order.deviceId) Publish(b, order, PubSubMessageType.OrderPushed);
                // the answer's totals are what this payment covers (the till shows them); its items stay the order's,
                // which the app posts again for the second payment of a split bill
                var reply = b.Reply(order);
                if (split.TryGetValue(order.id, out var part) && Partial(order, part))
                {
                    var t = b.Totals(Covered(order, part));
                    reply.order.totalPrice = t.total; reply.order.totalGrossPrice = t.gross; reply.order.totalDiscount = t.discount; reply.order.totalItems = t.count;
                }
                return reply;
            });
            // the cashier's stand-in: pays what was pushed (or the whole order)
            Map("POST", "/pos/pay", Access.Anyone, r => Pay(b, b.OrderOf(r.QueryLong("orderId"))));
            Map("POST", "/net/down", Access.Anyone, r => { b.networkDownUntil = DateTime.UtcNow.AddSeconds(r.QueryLong("seconds")); return new JObject(); });
            Map("POST", V4 + "/payment/pay", Access.Device, r =>
            {
                var order = b.OrderOf(r.Long("orderId"));
                var link = r.Http.Request.Scheme + "://" + r.Http.Request.Host + "/pos/pay?orderId=" + order.id;
                return new DigitalWalletPaymentResponse { qrCodeLink = link, deepLink = link };
            });
            Map("POST", V4 + "/order/rate", Access.Device, r =>
            {
                b.OrderOf(r.QueryLong("orderId")).rate = r.As<SmartOrderRateDto>();
                return new JObject();
            });
            Map("POST", V4 + "/order/historical/paid", Access.Device, r =>
            {
                var customerId = r.Str("customerId"); var deviceId = r.Session.device?.id;
                var paid = b.orders.Values.Where(o => o.status == OrderStatusContract.Paid && (customerId != null ? o.shopper?.customerId == customerId : o.deviceId == deviceId))
                    .OrderByDescending(o => o.checkoutTime).Select(b.OrderContract).ToList();
                return new OrderSearchResponse(paid, paid.Count);
            });
            Map("GET", V4 + "/invoice", Access.Device, r => new RawReply(Encoding.UTF8.GetBytes(Invoice(b, b.OrderOf(r.QueryLong("orderId")))), "text/plain; charset=utf-8"));
            Map("GET", V4 + "/invoiceImg", Access.Device, r =>
            {
                var order = b.OrderOf(r.QueryLong("orderId"));
                return new RawReply(Images.QrBitmap("ORDER " + order.id + " TOTAL " + b.Totals(order).total.ToString("0.00")), "image/bmp");
            });
            Map("POST", V4 + "/lasa/invoice", Access.Device, r =>
            {
                b.OrderOf(r.Long("orderId")).invoiceData = r.As<GenerateInvoiceRequest>();
                return new BaseResponse();
            });
            // the bags the shopper may pack with, as the app's own scanned items
            Map("POST", V4 + "/packages/own", Access.Device, r => new PackageResponse
            {
                packages = b.seed.bags.Select(x => new ScannedItem { id = x.id, itemId = "BAG-" + x.id, scannedBarcode = new SmartBarcode(x.barcode, BarcodeType.EAN13), quantity = 1, weight = x.weight }).ToList()
            });
        }

        /// <summary>A split bill's part leaves some of the order's units to the second payment.</summary>
        static bool Partial(Order order, List<(string barcode, int qty)> part) => order.lines.Where(l => l.bundleId == null).GroupBy(l => l.scannedBarcode)
            .Any(g => g.Sum(l => l.quantity) > part.Where(p => p.barcode == g.Key).Sum(p => p.qty));

        /// <summary>The lines (and units) a split bill's first payment pays, as an order of their own (for its totals).</summary>
        static Order Covered(Order order, List<(string barcode, int qty)> part)
        {
            var covered = new Order { id = order.id, storeId = order.storeId };
            foreach (var (barcode, qty) in part)
            {
                int left = qty;
                foreach (var line in order.lines.Where(l => l.scannedBarcode == barcode && l.bundleId == null))
                {
                    int take = Math.Min(left, line.quantity); if (take <= 0) break;
                    covered.lines.Add(new Line { id = line.id, item = line.item, scannedBarcode = barcode, barcodeType = line.barcodeType, quantity = take, weight = line.weight * take / line.quantity,
                        priceOverride = line.priceOverride, entryMethod = line.entryMethod, actions = line.actions, activationCode = line.activationCode });
                    left -= take;
                }
            }
            return covered;
        }

        static readonly Dictionary<long, List<(string barcode, int qty)>> split = new Dictionary<long, List<(string, int)>>();

        /// <summary>The order id an order barcode carries: the app's recovery barcode (OrderRecoveryBarcoder: "707",
        /// the id in ten digits, "707"), else the barcode itself (a bare id).</summary>
        public static string OrderIdIn(string barcode) =>
            barcode != null && new OrderRecoveryBarcoder().isValidBarcode(barcode) ? barcode.Substring(3, 10) : barcode;

        static long? Digits(string s) => long.TryParse(new string((s ?? "").Where(char.IsDigit).ToArray()), out var v) ? v : (long?)null;

        static UserContract User(Backend b, long? id)
        {
            var op = b.seed.operators.FirstOrDefault(o => o.id == id);
            return op == null ? null : new UserContract(op.id, op.roles, op.userName, op.name);
        }

        /// <summary>An order the shopper may still change: not pushed nor paid; a change after the exit
        /// validation makes it active again (to be validated anew).</summary>
        public static Order Editable(Backend b, long? orderId)
        {
            var order = b.OrderOf(orderId);
            if (order.status == OrderStatusContract.Paid || order.status == OrderStatusContract.Pending) throw new ApiError(200, 204, "order already pushed");
            if (order.status == OrderStatusContract.Locked) throw new ApiError(200, 243, "order is locked");
            if (order.status == OrderStatusContract.Validated) order.status = OrderStatusContract.Active;
            return order;
        }

        static object ScanCart(Backend b, Req r)
        {
            var cart = b.Cart(r.Str("barcode")) ?? throw new ApiError(200, 207, "cart not found");
            var a = r.Body["action"];
            var action = a == null || a.Type == JTokenType.Null ? ScanCartAction.Swap : a.Type == JTokenType.Integer ? (ScanCartAction)(int)a : Enum.Parse<ScanCartAction>((string)a, true);
            var device = r.Session.device;
            var order = b.ActiveOrder(device);
            if (b.orders.Values.Any(o => o != order && Backend.IsOpen(o) && o.cartIds.Contains(cart.id))) throw new ApiError(200, 314, "this {0} belongs to another order");
            if (order == null)
            {
                if (action == ScanCartAction.Remove) throw new ApiError(200, 202, "order does not exist");
                order = b.NewOrder(device, cart.storeId);
            }
            switch (action)
            {
                case ScanCartAction.Remove: order.cartIds.Remove(cart.id); break;
                case ScanCartAction.Add:
                    if (order.cartIds.Contains(cart.id)) throw new ApiError(200, 208, "cart already scanned");
                    if (order.cartIds.Count >= b.seed.config.maxCartNum) throw new ApiError(200, 210, "too many carts", "at most {maxCartNumber} carts");
                    // a cart of another store is not one of this order's store
                    if (cart.storeId != order.storeId) throw new ApiError(200, 207, "cart not found", "this cart belongs to another store");
                    order.cartIds.Add(cart.id); break;
                default:
                    if (order.cartIds.Count == 1 && order.cartIds[0] == cart.id) throw new ApiError(200, 208, "cart already scanned");
                    order.cartIds.Clear(); order.cartIds.Add(cart.id); break;
            }
            return b.Reply(order);
        }

        static object ScanItem(Backend b, Req r)
        {
            var q = r.As<ScanItemRequest>();
            var order = Editable(b, q.orderId);
            var (item, embedded) = b.Find(q.barcode);
            if (item == null) throw new ApiError(200, 101, "item not found");
            // a gift card is sold with the activation code of its card
            if (item.giftCard && string.IsNullOrEmpty(q.activationCode)) return b.Reply<AddScannedItemResponse>(order, header: Backend.Warning(121, "gift card needs its activation code"));
            // an item with linked items is sold as one of them: the shopper picks which
            if (item.linked?.Count > 0)
            {
                var response = b.Reply<AddScannedItemResponse>(order, header: Backend.Warning(118, "choose the item"));
                response.linkedItems = item.linked.Select(x => b.Find(x).item).Where(x => x != null)
                    .Select(x => new LinkedItemContract { barcode = x.barcode, itemId = x.itemId, description = x.description, units = 1 }).ToList();
                return response;
            }
            var weight = embedded ?? q.weight;
            if (item.type == ScannedItemTypeContract.WEIGHTED && (weight ?? 0) <= 0) throw new ApiError(200, 124, "enter the weight of the item");
            if (item.maxWeight > 0 && weight > item.maxWeight) throw new ApiError(200, 120, "item overweight");
            int quantity = q.quantity == 0 ? 1 : q.quantity;
            if (item.bundle?.Count > 0)
            {
                var bundle = new BundleContract(q.barcode, b.NextId(), item.unitWeight * quantity, item.price * quantity, item.description);
                order.bundles.Add(bundle);
                foreach (var part in item.bundle.Select(x => b.Find(x).item).Where(x => x != null))
                    order.lines.Add(new Line { id = b.NextId(), item = part, scannedBarcode = part.barcode, quantity = quantity, weight = part.unitWeight * quantity, bundleId = bundle.id, entryMethod = q.entryMethod });
                return b.Reply<AddScannedItemResponse>(order);
            }
            var line = item.type == ScannedItemTypeContract.WEIGHTED || !string.IsNullOrEmpty(q.activationCode) ? null
                     : order.lines.FirstOrDefault(l => l.scannedBarcode == q.barcode && l.bundleId == null && l.priceOverride == null);
            if (line == null)
            {
                if (quantity < 0) throw new ApiError(200, 101, "item not in the order");
                order.lines.Add(line = new Line { id = b.NextId(), item = item, scannedBarcode = q.barcode, barcodeType = q.barcodeType, entryMethod = q.entryMethod, activationCode = q.activationCode });
                line.quantity = item.type == ScannedItemTypeContract.WEIGHTED ? 1 : quantity;
                line.weight = Math.Round(weight ?? item.unitWeight * line.quantity, 3);
            }
            else
            {
                // the quantity is added to the line of the same barcode; a negative quantity takes units off
                line.quantity += quantity;
                line.weight = Math.Round(item.unitWeight * line.quantity, 3);
                if (line.quantity <= 0) order.lines.Remove(line);
            }
            return b.Reply<AddScannedItemResponse>(order);
        }

        static object Bags(Backend b, Req r, int sign)
        {
            var q = r.As<ShoppingBagRequest>();
            var order = Editable(b, q.orderId);
            foreach (var t in q.shoppingBagTypes ?? new List<ShoppingBagTypeContract>())
            {
                var bag = b.seed.bags.FirstOrDefault(x => x.id == t.shoppingBagId || x.barcode == t.barcode) ?? throw new ApiError(200, 101, "bag not found");
                var n = (order.bags.TryGetValue(bag.id, out var have) ? have : 0) + sign * (t.quantity ?? 1);
                if (n > 0) order.bags[bag.id] = n; else order.bags.Remove(bag.id);
            }
            return b.Reply(order);
        }

        static object TakeOver(Backend b, long? orderId, long? deviceId, Session session)
        {
            var order = b.OrderOf(orderId);
            if (!Backend.IsOpen(order)) throw new ApiError(200, 202, "order is closed");
            var device = b.DeviceById(deviceId ?? 0) ?? session.device;
            var previous = b.DeviceById(order.deviceId);
            if (previous != null && previous.orderId == order.id) previous.orderId = null;
            if (device != null) { order.deviceId = device.id; device.orderId = order.id; }
            return b.Reply(order);
        }

        /// <summary>Items scanned offline: the order takes the device's list as it stands; barcodes the catalogue
        /// does not know come back as item errors, and so do linked items, markdown items without their weight and
        /// gift cards scanned offline (as the linked, markdown and online item errors the app resolves).</summary>
        static object Sync(Backend b, Req r)
        {
            var device = b.DeviceById(r.Long("deviceId") ?? 0) ?? r.Session.device;
            var orderId = r.Long("orderId") ?? 0;
            var order = orderId != 0 ? Editable(b, orderId) : b.ActiveOrder(device) ?? b.NewOrder(device, r.Long("storeId") ?? b.seed.stores[0].id);
            foreach (var id in (r.Body["cartIds"] as JArray ?? new JArray()).Select(x => (long)x)) if (!order.cartIds.Contains(id)) order.cartIds.Add(id);
            var errors = new List<ItemErrorContract>();
            var items = r.Body["scannedItems"] as JArray;
            if (items != null)
            {
                var before = order.lines.Where(l => l.bundleId == null).Select(l => l.scannedBarcode).ToList();
                order.lines.RemoveAll(l => l.bundleId == null);
                foreach (var x in items)
                {
                    string barcode = (string)x["scannedBarcode"];
                    var (item, embedded) = b.Find(barcode);
                    if (item == null) { errors.Add(new ItemErrorContract(barcode, null, "item not found", null, null, 101, null)); continue; }
                    // an item scanned offline (the order did not hold it before) that needs the shopper online comes back as the error the app resolves:
                    // the loaf to choose, the weight of a markdown item, the activation code of a gift card
                    if (!before.Contains(barcode))
                    {
                        if (item.linked?.Count > 0)
                        {
                            errors.Add(new LinkedItemErrorContract(barcode, null, "choose the item", item.description, null, 118, item.itemId,
                                item.linked.Select(l => b.Find(l).item).Where(l => l != null).Select(l => new LinkedItemContract { barcode = l.barcode, itemId = l.itemId, description = l.description, units = 1 }).ToList()));
                            continue;
                        }
                        if (item.markdownPercent > 0 && embedded == null && ((double?)x["weight"] ?? 0) <= 0)
                        {
                            errors.Add(new MarkdownItemErrorContract(barcode, null, "enter the weight of the item", item.description, null, 124, item.itemId));
                            continue;
                        }
                        if (item.giftCard)
                        {
                            errors.Add(new OnlineItemErrorContract(barcode, null, "gift card needs its activation code", item.description, null, 121, barcode, null, item.itemId));
                            continue;
                        }
                    }
                    int quantity = Math.Max(1, (int?)x["quantity"] ?? 1);
                    double weight = embedded ?? (double?)x["weight"] ?? item.unitWeight * quantity;
                    order.lines.Add(new Line { id = b.NextId(), item = item, scannedBarcode = barcode, quantity = quantity, weight = weight, entryMethod = x["entryMethod"]?.ToObject<BarcodeEntryMethodContract>() });
                }
            }
            foreach (var x in r.Body["scannedShoppingBags"] as JArray ?? new JArray())
                if ((long?)x["id"] is long id) order.bags[id] = (int?)x["quantity"] ?? 1;
            return b.Reply(order, errors);
        }

        /// <summary>Validation at the exit: the wave box weighs the cart; it passes when the weight is within the
        /// tolerance of the expected one (the items, bags and cart tare). A box whose weight was not set by the
        /// stand-in call reads the expected weight. Age-restricted and security-tagged items and tracked shoppers
        /// raise interventions an operator approves.</summary>
        static object Validate(Backend b, Req r)
        {
            var q = r.As<OrderValidateRequest>();
            var order = b.OrderOf(q.orderId);
            if (order.lines.Count == 0) throw new ApiError(200, 232, "no items in the order to validate");
            if (!Backend.IsOpen(order)) throw new ApiError(200, 204, "order already pushed");
            // an order already pushed (back from the till to the verify screen) is answered as it stands: the app reads a
            // pending order as validated (OrderValidateActionHandler.GenerateOutCome) and goes back to the till; a 204
            // warning would not reach its OrderAlreadyPushed case (OrderValidateServiceAgent passes on only 206/212/213/214)
            if (order.status == OrderStatusContract.Pending) return b.Reply(order);
            // a re-validation (after the staff edited the order) weighs again on the order's last box
            // a box of another store is not this store's exit
            var box = b.Box(q.reValidate && string.IsNullOrEmpty(q.scannedBarcode) ? order.box : q.scannedBarcode) is SeedBox x && x.storeId == order.storeId ? x : throw new ApiError(200, 311, "not a wave box");
            order.box = box.barcode;
            double expected = b.ExpectedWeight(order) + b.CartsTare(order), measured = box.weight ?? expected;
            double tolerance = b.seed.config.weightTolerance;
            bool passed = Math.Abs(measured - expected) <= tolerance;
            // a failed weighing guesses the item that explains the difference: one scanned but not in the cart, or one not scanned
            var guesses = passed ? null : measured < expected
                ? order.lines.Where(l => l.bundleId == null && l.item.unitWeight > 0 && Math.Abs(expected - measured - l.item.unitWeight) <= tolerance)
                    .Select(l => new GuessedItemContract { itemId = l.item.itemId, scannedBarcode = l.scannedBarcode, description = l.item.description, existingQuantity = l.quantity, action = GuessedItemActionContract.Remove }).ToList()
                : b.seed.items.Where(i => i.unitWeight > 0 && Math.Abs(measured - expected - i.unitWeight) <= tolerance)
                    .Select(i => new GuessedItemContract { itemId = i.itemId, scannedBarcode = i.barcode, description = i.description, existingQuantity = order.lines.Where(l => l.scannedBarcode == i.barcode).Sum(l => l.quantity), action = GuessedItemActionContract.Add }).ToList();
            order.validations.Add(new ValidationDetailsContract
            {
                probability = passed ? 0.99 : 0.05, isSuccessfull = passed, status = passed ? ValidationStatusContract.PASSED : ValidationStatusContract.FAILED,
                possibleMissingItems = guesses,
                // the scale answered (no scale error): the app reads the weighing from the Gaussian result, the weight
                // gap as realWeight (what the box weighed) less grossWeight (what the order should weigh)
                validationData = new List<ValidationDataContract> { new ValidationDataContract(measured, new ScaleResponseContract()) },
                validatorResults = new List<ValidatorResultContract> { new GaussianValidatorResultContract(expected, measured, tolerance) { score = passed ? 1 : 0, probability = passed ? 0.99 : 0.05, status = passed ? ValidationStatusContract.PASSED : ValidationStatusContract.FAILED,
                    validationReason = passed ? ValidationReasonContract.Okay : measured > expected ? ValidationReasonContract.ValidationOverWeight : ValidationReasonContract.ValidationUnderWeight } }
            });
            RaiseInterventions(b, order);
            Settle(order);
            if (order.interventions.Any(i => i.approvalRequired && !i.approved)) return b.Reply<OrderResponse>(order, header: Backend.Warning(206, "interventions waiting for approval"));
            return b.Reply(order);
        }

        /// <summary>The SDK validation: the shopper's count of each barcode against the order; what the order
        /// holds more of comes back as possibly missing.</summary>
        static object SdkValidate(Backend b, Req r)
        {
            var q = r.As<SdkValidateOrderRequest>();
            var device = b.devices.TryGetValue(q.userUuid ?? "", out var d) ? d : r.Session.device;
            var order = b.ActiveOrder(device) ?? throw new ApiError(200, 202, "order does not exist");
            var counted = (q.itemDetails ?? new List<ItemDetails>()).GroupBy(x => x.barcode).ToDictionary(g => g.Key, g => g.Sum(x => x.quantity));
            var missing = order.lines.Where(l => l.bundleId == null).GroupBy(l => l.scannedBarcode).Where(g => g.Sum(l => l.quantity) > (counted.TryGetValue(g.Key, out var n) ? n : 0))
                .Select(g => new GuessedItemContract { itemId = g.First().item.itemId, scannedBarcode = g.Key, description = g.First().item.description, existingQuantity = g.Sum(l => l.quantity), action = GuessedItemActionContract.Add }).ToList();
            bool passed = missing.Count == 0;
            order.validations.Add(new ValidationDetailsContract
            {
                probability = passed ? 0.99 : 0.05, isSuccessfull = passed, status = passed ? ValidationStatusContract.PASSED : ValidationStatusContract.FAILED,
                possibleMissingItems = missing, validatorResults = new List<ValidatorResultContract> { new MissingValidatorResultContract { status = passed ? ValidationStatusContract.PASSED : ValidationStatusContract.FAILED } }
            });
            RaiseInterventions(b, order);
            Settle(order);
            return b.Reply(order);
        }

        static void RaiseInterventions(Backend b, Order order)
        {
            void raise(AbstractInterventionResultContract i, string name, string message, IEnumerable<Line> lines)
            {
                if (order.interventions.Any(x => x.GetType() == i.GetType())) return;
                i.id = b.NextId(); i.name = name; i.message = message; i.orderId = order.id; i.approvalRequired = true; i.triggered = true;
                i.scannedItems = lines?.Select(b.ItemContract).ToList();
                order.interventions.Add(i);
            }
            var aged = order.lines.Where(l => l.item.ageRestriction > 0).ToList();
            if (aged.Count > 0) raise(new AgeRestrictionApprovalInterventionResultContract { age = aged.Max(l => l.item.ageRestriction) }, "AgeRestrictionApproval", "ageRestrictionApproval", aged);
            var tagged = order.lines.Where(l => l.item.tagged).ToList();
            if (tagged.Count > 0) raise(new SecurityTagRemovalInterventionResultContract(), "SecurityTagRemoval", "securityTagRemoval", tagged);
            if (order.shopper?.tracked == true) raise(new TrackedShopperInterventionResultContract(), "TrackedShopper", "trackedShopper", null);
        }

        /// <summary>An order is validated once its last validation passed (or was overridden); interventions still waiting
        /// keep it from the POS (206) and make it "pending approval" on the staff's dashboard, and the shopper waits on them.</summary>
        public static void Settle(Order order)
        {
            if (order.status != OrderStatusContract.Active && order.status != OrderStatusContract.Validated) return;
            bool passed = order.validationOverride != null || order.validations.LastOrDefault()?.isSuccessfull == true;
            order.status = passed ? OrderStatusContract.Validated : OrderStatusContract.Active;
        }

        /// <summary>The POS (the push and the cashier) takes no order whose interventions wait for approval (206).</summary>
        static void RefuseWhileInterventionsWait(Order order)
        {
            if (order.interventions.Any(i => i.approvalRequired && !i.approved)) throw new ApiError(200, 206, "interventions waiting for approval");
        }

        static object Pay(Backend b, Order order)
        {
            if (order.status == OrderStatusContract.Paid) throw new ApiError(200, 204, "order already paid");
            if (order.status != OrderStatusContract.Pending && order.status != OrderStatusContract.Validated) throw new ApiError(200, 235, "order not pushed to the POS");
            RefuseWhileInterventionsWait(order);
            var part = split.TryGetValue(order.id, out var s) ? s : null;
            split.Remove(order.id);
            bool partial = part != null && Partial(order, part);
            var device = b.DeviceById(order.deviceId);
            if (!partial)
            {
                order.status = OrderStatusContract.Paid; order.checkoutTime = Backend.Now();
                Publish(b, order, PubSubMessageType.OrderPaid);
                return new JObject { ["orderId"] = order.id, ["status"] = order.status.ToString(), ["totalPrice"] = b.Totals(order).total };
            }
            // split bill: the part paid becomes a paid order of its own; the rest stays to be paid
            var paid = b.NewOrder(null, order.storeId);
            paid.deviceId = order.deviceId; paid.shopper = order.shopper; paid.paidFrom = order.id; paid.cartIds.AddRange(order.cartIds);
            foreach (var (barcode, qty) in part)
            {
                int left = qty;
                foreach (var line in order.lines.Where(l => l.scannedBarcode == barcode && l.bundleId == null).ToList())
                {
                    int take = Math.Min(left, line.quantity); if (take <= 0) break;
                    paid.lines.Add(new Line { id = b.NextId(), item = line.item, scannedBarcode = barcode, quantity = take, weight = line.weight * take / line.quantity, priceOverride = line.priceOverride, entryMethod = line.entryMethod });
                    line.weight -= line.weight * take / line.quantity; line.quantity -= take; left -= take;
                    if (line.quantity == 0) order.lines.Remove(line);
                }
            }
            paid.status = OrderStatusContract.Paid; paid.checkoutTime = Backend.Now();
            order.status = OrderStatusContract.Validated;
            if (device != null) device.orderId = order.id;
            Publish(b, order, PubSubMessageType.OrderPushed);
            return new JObject { ["orderId"] = paid.id, ["status"] = paid.status.ToString(), ["totalPrice"] = b.Totals(paid).total, ["remainingOrderId"] = order.id, ["remaining"] = b.Totals(order).total };
        }

        public static void Publish(Backend b, Order order, PubSubMessageType type)
        {
            var device = b.DeviceById(order.deviceId);
            var status = Enum.TryParse<OrderStatus>(order.status.ToString(), out var s) ? s : OrderStatus.Unknown;
            b.push.Publish(device?.uuid, type, order.deviceId, order.id, status, b.Totals(order).total);
        }

        static string Invoice(Backend b, Order order)
        {
            var t = b.Totals(order);
            var text = new StringBuilder();
            text.AppendLine(b.Store(order.storeId)?.name).AppendLine("Order " + order.id + "  " + order.status);
            foreach (var l in order.lines)
                text.AppendLine(string.Format("{0,-28} {1,8} {2,10:0.00}", l.item.description, l.item.type == ScannedItemTypeContract.WEIGHTED ? l.weight.ToString("0.000") + "kg" : l.quantity + "x", Backend.Gross(l) + Backend.Deposit(l)));
            foreach (var x in order.bundles) text.AppendLine(string.Format("{0,-37} {1,10:0.00}", x.description, x.price));
            text.AppendLine(string.Format("{0,-37} {1,10:0.00}", "Gross", t.gross)).AppendLine(string.Format("{0,-37} {1,10:0.00}", "Discount", -t.discount)).AppendLine(string.Format("{0,-37} {1,10:0.00}", "Total", t.total));
            return text.ToString();
        }
    }
}
