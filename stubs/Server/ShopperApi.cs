// Stand-in for the MivaLin back-end server: device sign-in, configuration, EULA and customer, data patterns,
// departments, bags and the other lookups of the shopper app.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Shared;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Contracts.Model.App;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;
using Shared.MivaLin.Tools.Barcoder;
using static MivaLin.Server.Program;

namespace MivaLin.Server
{
    public static class ShopperApi
    {
        const string V4 = "/services/v4";

        public static void Register(Backend b)
        {
            // sign-in: registers the device (by uuid) and hands out its Bearer token; an app older than the
            // configured minimum version gets 403 (update needed)
            Map("POST", V4 + "/customer/signin", Access.Anyone, r =>
            {
                var device = SignIn(b, r.Str("uuid"), r.Str("appVersion"), r.Str("deviceType"));
                return new DeviceResponse { device = new AndroidDeviceContract(device.id, device.uuid, device.token, device.appVersion,
                    // the shopper of the phone: the one of its latest order, paid or not (e.g. for the order history)
                    (b.ActiveOrder(device) ?? b.orders.Values.Where(o => o.deviceId == device.id).OrderBy(o => o.id).LastOrDefault())?.shopper?.customerId) };
            });
            Map("POST", "/services/v3/customer/signin", Access.Anyone, r =>
            {
                var device = SignIn(b, r.Str("uuid"), r.Str("appVersion"), null);
                return AppUser(device, null);
            });
            Map("POST", V4 + "/mobile/configuration", Access.Anyone, r => MobileConfiguration(b));
            // the older configuration calls: the same values as name/value pairs
            Func<Req, object> pairs = r => JObject.FromObject(MobileConfiguration(b), Json.Writer).Properties().Where(p => p.Name != "header" && p.Value.Type != JTokenType.Null)
                .Select(p => new AppConfigContract { category = "mobile_category", name = p.Name, value = p.Value.Type == JTokenType.String ? (string)p.Value : p.Value.ToString(Newtonsoft.Json.Formatting.None) }).ToList();
            Map("POST", V4 + "/configuration/mobile", Access.Anyone, pairs);
            Map("POST", "/services/configbycategory", Access.Anyone, pairs);
            Map("POST", V4 + "/maintenance/version/search", Access.Anyone, r => new VersionResponse
            {
                id = 1, server = "stand-in", androidSupported = b.seed.config.minAppVersion, androidLatest = b.seed.config.minAppVersion,
                zebraSupported = b.seed.config.minAppVersion, zebraLatest = b.seed.config.minAppVersion, eulaSupported = b.seed.config.eulaVersion
            });

            // customer validation: the shopper of the device's order; a shopper who has not approved the
            // current EULA gets 410 (EULA needed)
            Map("POST", V4 + "/validate/customer", Access.Device, r =>
            {
                var body = r.Body.Type == JTokenType.String ? JObject.Parse((string)r.Body) : (JObject)r.Body;
                var shopper = b.Shopper((string)body["customerId"]);
                if (shopper.approvedEula != b.seed.config.eulaVersion) throw new ApiError(410, 410, "EULA needed");
                var device = r.Session.device ?? b.DeviceById((long?)body["deviceId"] ?? 0);
                var order = b.ActiveOrder(device) ?? b.NewOrder(device, b.seed.stores[0].id);
                order.shopper = shopper;
                return b.Reply(order);
            });
            Map("POST", V4 + "/eula/approve", Access.Device, r =>
            {
                var shopper = b.Shopper(r.Str("customerId"));
                shopper.approvedEula = b.seed.config.eulaVersion;
                return new ShopperResponse { shopper = b.ShopperContract(shopper) };
            });
            Map("POST", "/services/eula/approve", Access.Anyone, r =>
            {
                var device = b.devices.TryGetValue(r.Str("uuid") ?? "", out var d) ? d : throw new ApiError(401, 401, "device not signed in");
                var shopper = b.Shopper(device.uuid);
                shopper.approvedEula = b.seed.config.eulaVersion;
                return AppUser(device, shopper);
            });

            // the EULA / terms page of each language the configuration offers (ConfigurationFlag.getEulaUrl)
            foreach (var language in MobileConfiguration(b).supportedLanguages)
                Map("GET", "/eula_" + language.code + ".html", Access.Anyone, r => new RawReply(System.Text.Encoding.UTF8.GetBytes(
                    "<html><head><title>MivaLin terms of use (" + language.name + ")</title></head><body><h1>MivaLin terms of use</h1>"
                    + "<p>Version " + b.seed.config.eulaVersion + ". Scan every item you take; the exit checks the cart's weight.</p></body></html>"), "text/html; charset=utf-8"));

            // a barcode is a cart, a wave box, an order (its id, or any recovery barcode: /order/scan answers 202 for
            // an order that does not exist), a manager approval code or else an item
            Map("POST", V4 + "/datapattern/recgonize", Access.Device, r =>
            {
                var code = r.Str("barcode") ?? "";
                var type = b.Cart(code) != null ? DataPatternContract.Cart : b.Box(code) != null && b.seed.boxes.Any(x => x.barcode == code) ? DataPatternContract.Wave
                         : b.managerApprovals.Contains(code) ? DataPatternContract.Manager_Approval
                         : new OrderRecoveryBarcoder().isValidBarcode(code) || long.TryParse(code, out var id) && b.orders.ContainsKey(id) ? DataPatternContract.Order : DataPatternContract.Item;
                return new DataPatternResponse { dataPatternType = type };
            });
            Map("POST", V4 + "/department/search", Access.Device, r => new DepartmentSearchResponse { departments = b.seed.departments.Where(d => d.saleable).ToList() });
            Map("POST", V4 + "/bag/find", Access.Device, r => new ShoppingBagResponse
            {
                shoppingBags = b.seed.bags.Select(x => new ShoppingBagContract { id = x.id, barcode = x.barcode, description = x.description, iconName = x.iconName, weight = x.weight }).ToList()
            });
            // the legacy "packs": the bags as items of the catalogue, priced
            Map("POST", V4 + "/maintenance/find/packs", Access.Device, r => b.seed.bags.Select(x => new ScannedItemContract
            {
                id = x.id, itemId = "BAG-" + x.id, scannedBarcode = x.barcode, quantity = 1, weight = x.weight, type = ScannedItemTypeContract.PACKAGE,
                description = new ItemDescriptionContract(x.description, x.description), salePrice = new SalePriceContract(x.price, x.price, x.price, false, x.price, 0, 0, 0, x.price)
            }).ToList());
            // the Google Cloud Storage upload cannot be reached from here: the token only names this server
            Map("POST", V4 + "/storage/token/refresh", Access.Device, r => new GoogleTokenResponse { token = new GoogleToken { tokenValue = "local-" + r.Session.token } });
        }

        static Device SignIn(Backend b, string uuid, string appVersion, string deviceType)
        {
            if (string.IsNullOrEmpty(uuid)) throw new ApiError(406, 406, "uuid missing");
            if (appVersion != null && Older(appVersion, b.seed.config.minAppVersion)) throw new ApiError(403, 403, "app version out of date");
            if (!b.devices.TryGetValue(uuid, out var device)) b.devices[uuid] = device = new Device { id = b.NextId(), uuid = uuid };
            device.appVersion = appVersion; device.deviceType = deviceType;
            device.token = b.NewToken(device, null);
            return device;
        }

        static bool Older(string version, string minimum)
        {
            int[] parse(string v) => v.Split('.').Select(p => int.TryParse(new string(p.TakeWhile(char.IsDigit).ToArray()), out var n) ? n : 0).ToArray();
            var a = parse(version); var m = parse(minimum ?? "0");
            for (int i = 0; i < Math.Max(a.Length, m.Length); i++)
            {
                int x = i < a.Length ? a[i] : 0, y = i < m.Length ? m[i] : 0;
                if (x != y) return x < y;
            }
            return false;
        }

        static AppUserResponse AppUser(Device device, SeedShopper shopper) => new AppUserResponse
        {
            appUser = new AppUserContract
            {
                id = device.id, uuid = device.uuid, appVersion = device.appVersion, trustLevel = 0, token = device.token,
                member = shopper == null ? null : new MemberContract { id = shopper.id, customer = shopper.customerId, approvedEula = shopper.approvedEula }
            }
        };

        static MobileConfigurationResponse MobileConfiguration(Backend b) => new MobileConfigurationResponse
        {
            supportedLanguages = new List<LanguageContract> { new LanguageContract { code = "en", name = "English", localName = "English" }, new LanguageContract { code = "es", name = "Spanish", localName = "Español" } },
            // the app reads a currency's code as the culture its prices are written in (CultureUtils.GetCultureInfo)
            supportedCurrencies = new List<CurrencyContract> { new CurrencyContract("en-IE", "€", "Euro"), new CurrencyContract("en-US", "$", "US Dollar") },
            maxCartNum = b.seed.config.maxCartNum, supportedCartTypes = new List<CartTypeContract> { CartTypeContract.TROLLEY, CartTypeContract.BASKET },
            weightUOM = UnitOfMeasureContract.Kg, validationTimeout = 15000, shouldLogRequestResponse = false, autoPostAfterInterventions = false,
            showCustomerTrustLevel = true, showRatePopup = true, shouldUpdateHhdVersion = b.seed.config.shouldUpdateHhdVersion, allowSplitBill = b.seed.config.allowSplitBill,
            weightWarningItems = 0, useOwnPackages = true, shouldRemoveCheckDigit = false, heartbeatEnabled = false, sendLogsToStorageEnabled = b.seed.config.sendLogsToStorageEnabled,
            postTicketTimeout = 15, defaultHandHeldScannerMode = HandHeldScannerModeContract.Trigger, maxLogSize = b.seed.config.maxLogSize, apkInstallationPath = b.seed.config.apkInstallationPath,
            pubSubConnectionData = new PubSubConfigurationDataContract
            {
                pubsubUrl = b.seed.config.pubSubHost, pubsubPort = b.seed.config.pubSubPort, pubsubUsername = b.seed.config.pubSubUser, pubsubPassword = b.seed.config.pubSubPassword
            }
        };
    }
}
