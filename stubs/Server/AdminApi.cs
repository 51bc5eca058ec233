// Stand-in for the MivaLin back-end server: the store staff's side — operator login and tokens, stores and
// their activity, order lists and lookup, hijack, interventions, validation override, price override, manager
// approval codes, password change, re-scan, and the wave boxes (weight, image, reboot, reset).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Shared;
using Shared.MivaLin.Contracts;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;
using static MivaLin.Server.Program;

namespace MivaLin.Server
{
    public static class AdminApi
    {
        const string V4 = "/services/v4";
        static readonly Dictionary<long, DateTime> rebooted = new Dictionary<long, DateTime>();

        public static void Register(Backend b)
        {
            // operator login by PIN: 408 unknown, 415 disabled, 416 no role for the store app
            Map("POST", "/services/v5/admin/auth", Access.Device, r => new UserResponse { user = Contract(Operator(b, r.Str("pinCode"))) });
            Map("POST", V4 + "/admin/auth/*", Access.Device, r => Contract(Operator(b, (string)r.Body)));
            Map("POST", "/services/v2/admin/auth/*", Access.Device, r => Contract(Operator(b, (string)r.Body)));
            // token: an operator's PIN gives the operator's (admin) token; a device's uuid as both user and
            // password renews the device token
            Map("POST", "/security/login", Access.Anyone, r =>
            {
                string user = r.Str("user"), password = r.Str("password");
                b.devices.TryGetValue(user ?? "", out var device);
                var op = b.seed.operators.FirstOrDefault(o => o.pinCode == password && !o.disabled);
                if (op != null) return new RefreshTokenLoginResponse { userName = op.userName, token = b.NewToken(device, op) };
                if (device != null && password == user) return new RefreshTokenLoginResponse { userName = user, token = device.token = b.NewToken(device, null) };
                throw new ApiError(401, 408, "wrong user or password");
            });
            Map("POST", V4 + "/maintenance/users/password/save", Access.Operator, r =>
            {
                var q = r.As<ChangePasswordRequest>();
                var op = b.seed.operators.FirstOrDefault(o => o.id.ToString() == q.userIdentifier || o.userName == q.userIdentifier) ?? r.Session.op;
                if (op.pinCode != q.oldPassword || string.IsNullOrEmpty(q.newPassword)) return new ChangePasswordResponse { succeeded = false };
                op.pinCode = q.newPassword;
                return new ChangePasswordResponse { succeeded = true, token = b.NewToken(r.Session.device, op) };
            });

            Func<Req, object> activities = r =>
            {
                var op = b.seed.operators.FirstOrDefault(o => o.id == r.Long("userId")) ?? r.Session.op;
                return new StoreActivityResponse
                {
                    storeActivities = b.seed.stores.Where(s => op.storeIds == null || op.storeIds.Contains(s.id)).Select(s => new StoreActivityContract
                    {
                        store = s, orderCounter = new OrderCounterContract { inProcess = b.orders.Values.Count(o => o.storeId == s.id && Backend.IsOpen(o)) }
                    }).ToList()
                };
            };
            Map("POST", V4 + "/store/activity/user", Access.Operator, activities);
            Map("POST", "/services/v2/store/activity/user", Access.Operator, activities);
            // the order list: one order by id, else the store's orders (with the cart barcode, those holding that cart), newest first
            // staff see every order; a shopper's device (the till screen asking whether its order was paid) only its own
            Map("POST", V4 + "/order/header", Access.Device, r =>
            {
                long? orderId = r.Long("orderId"), storeId = r.Long("storeId"); var cart = b.Cart(r.Str("cartBarcode"));
                var list = b.orders.Values.Where(o => r.Session.op != null || o.deviceId == r.Session.device?.id).Where(o => orderId != null ? o.id == orderId
                    : (storeId == null || o.storeId == storeId) && (r.Str("cartBarcode") == null || cart != null && o.cartIds.Contains(cart.id)));
                return new OrderHeaderResponse { orders = list.OrderByDescending(o => o.id).Select(b.HeaderContract).ToList() };
            });
            Map("POST", V4 + "/admin/order/lookup", Access.Operator, r => b.Reply(b.OrderOf(r.Long("orderId"))));
            // hijack: the operator takes the order over to edit it
            Map("POST", V4 + "/admin/hijack", Access.Operator, r =>
            {
                var order = b.OrderOf(r.Long("orderId"));
                if (!Backend.IsOpen(order)) throw new ApiError(200, 250, "only open orders can be taken over");
                if (order.lines.Count == 0) throw new ApiError(200, 249, "no items in the order");
                order.operatorId = r.Long("operatorId") ?? r.Session.op.id;
                return b.Reply(order);
            });
            Map("POST", V4 + "/administration/intervention/approve", Access.Operator, r =>
            {
                var q = r.As<ApproveInterventionRequest>();
                var order = b.OrderOf(q.orderId);
                var intervention = order.interventions.FirstOrDefault(i => i.id == q.id) ?? throw new ApiError(200, 101, "intervention not found");
                intervention.approved = true; intervention.approverId = q.approverId ?? r.Session.op.id.ToString();
                OrderApi.Settle(order);
                return b.Reply(order);
            });
            // validation override: without a reason it only lists the reasons; with one, the order counts as
            // validated (its interventions approved by the same operator) and the device is told
            Map("POST", V4 + "/order/overrideValidation", Access.Operator, r =>
            {
                var q = r.As<OrderPushRequest>();
                var order = b.OrderOf(q.orderId);
                if (q.reason != null)
                {
                    var op = b.seed.operators.FirstOrDefault(o => o.id == q.userType?.id) ?? r.Session.op;
                    order.validationOverride = new ActionContract(ActionNameContract.ValidationOverride, q.reason.value, Contract(op));
                    foreach (var i in order.interventions.Where(i => !i.approved)) { i.approved = true; i.approverId = op.id.ToString(); }
                    OrderApi.Settle(order);
                    OrderApi.Publish(b, order, PubSubMessageType.OverrideValidation);
                }
                // a failed validation is overridden only with a reason: warning 215 hands the app the reasons to choose from
                bool reasonNeeded = q.reason == null && order.validationOverride == null && order.validations.LastOrDefault()?.isSuccessfull == false;
                var response = b.Reply<OverrideValidationResponse>(order, header: reasonNeeded ? Backend.Warning(215, "choose the reason of the override") : null);
                response.reasons = b.seed.overrideReasons;
                return response;
            });
            Map("POST", "/services/v5/item/override/saleprice", Access.Device, r =>
            {
                var q = r.As<OverrideSalePriceItemRequest>();
                var order = OrderApi.Editable(b, q.orderId);
                var line = order.lines.FirstOrDefault(l => q.scannedItemId != null && l.id == q.scannedItemId) ?? order.lines.LastOrDefault(l => l.scannedBarcode == q.barcode)
                           ?? throw new ApiError(200, 101, "item not in the order");
                if (q.newPrice < 0) throw new ApiError(406, 406, "negative price");
                line.priceOverride = q.newPrice;
                var op = b.seed.operators.FirstOrDefault(o => o.id == q.userId) ?? r.Session.op;
                line.actions.Add(new ActionContract(ActionNameContract.PriceOverride, "price " + q.newPrice, Contract(op)));
                return b.Reply(order);
            });
            // manager approval: the code the operator's QR carries (as ManagerApprovalBarcoder writes it) is
            // accepted once the operator has issued it
            Map("POST", V4 + "/managerapproval/approve", Access.Operator, r =>
            {
                var op = b.seed.operators.FirstOrDefault(o => o.id == r.Long("userId")) ?? r.Session.op;
                if (!op.roles.Contains(RoleContract.ROLE_ADMIN) && !op.roles.Contains(RoleContract.ROLE_SUPERVISOR)) throw new ApiError(200, 416, "not a manager");
                b.managerApprovals.Add("112" + op.id.ToString().PadLeft(5, '0') + "112");
                return new BaseResponse();
            });
            Map("POST", V4 + "/managerapproval/check", Access.Device, r =>
                b.managerApprovals.Contains(r.Str("barcode") ?? "") ? new BaseResponse() : throw new ApiError(200, 416, "manager approval not valid"));
            Map("POST", V4 + "/order/rescan", Access.Operator, r =>
            {
                b.OrderOf(r.Long("orderId")).rescanned = true;
                return new BaseResponse();
            });
            // linked barcodes of the order's items, for the re-scan (a linked item counts as its parent)
            Map("POST", V4 + "/item/getlinkedbarcodes", Access.Operator, r => new GetLinkedItemBarcodesResponse
            {
                barcodeMap = b.OrderOf(r.Long("orderId")).lines.Select(l => l.scannedBarcode).Distinct()
                    .ToDictionary(x => x, x => b.seed.items.Where(i => i.linked?.Contains(x) == true).SelectMany(i => i.linked.Append(i.barcode)).Where(y => y != x).Distinct().ToArray())
            });

            // wave boxes: a box reads the weight the stand-in call set (else 0); it is offline for five seconds
            // after a reboot; a reset clears that weight
            Map("POST", V4 + "/box/getbystoreid", Access.Operator, r =>
            {
                long storeId = r.Body?.Type == JTokenType.Integer ? (long)r.Body : r.Session.op.storeIds?.FirstOrDefault() ?? 0;
                return b.seed.boxes.Where(x => x.storeId == storeId).Select(x => new SmartScaleContract
                {
                    id = x.id, description = x.description, online = Online(x),
                    scale = new ScaleContract { id = x.id, lastWeight = x.weight ?? 0, maxWeight = 200, minWeight = 0, error = b.seed.config.weightTolerance }
                }).ToList();
            });
            Map("POST", V4 + "/box/getweight", Access.Operator, r => Online(Box(b, r)) ? (Box(b, r).weight ?? 0).ToString("0.000") : throw new ApiError(200, 254, "box offline"));
            Map("POST", V4 + "/box/getimage", Access.Operator, r =>
            {
                var box = Box(b, r);
                return new RawReply(Images.QrBitmap("BOX " + box.id + " " + (box.weight ?? 0).ToString("0.000") + " kg"), "image/bmp");
            });
            Map("POST", V4 + "/box/reboot", Access.Operator, r => { rebooted[Box(b, r).id] = DateTime.UtcNow; return new JObject(); });
            Map("POST", V4 + "/box/reset", Access.Operator, r => { Box(b, r).weight = null; return new RawReply(Encoding.UTF8.GetBytes("reset"), "text/plain"); });
            // the stand-in's scale: what lies on a box, in kg (a box never set reads the order's expected weight at the exit)
            Map("POST", "/box/setweight", Access.Anyone, r =>
            {
                var box = b.Box(r.Query("box")) ?? throw new ApiError(404, 404, "no such box");
                box.weight = double.Parse(r.Query("kg"), System.Globalization.CultureInfo.InvariantCulture);
                return new JObject { ["box"] = box.id, ["weight"] = box.weight };
            });
        }

        static bool Online(SeedBox box) => box.online && !(rebooted.TryGetValue(box.id, out var t) && DateTime.UtcNow - t < TimeSpan.FromSeconds(5));

        static SeedBox Box(Backend b, Req r) => b.Box(r.Body?.ToString()) ?? throw new ApiError(200, 101, "no such box");

        static SeedOperator Operator(Backend b, string pin)
        {
            var op = b.seed.operators.FirstOrDefault(o => o.pinCode == pin) ?? throw new ApiError(200, 408, "wrong password");
            if (op.disabled) throw new ApiError(200, 415, "operator disabled");
            if (op.roles == null || op.roles.Count == 0) throw new ApiError(200, 416, "operator not authorized");
            return op;
        }

        public static UserContract Contract(SeedOperator op) => op == null ? null : new UserContract(op.id, op.roles, op.userName, op.name);
    }
}
