using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MivaLin.Tests
{
    /// <summary>Store staff: admin login by password, store selection, orders dashboard, find an order by its cart,
    /// the order page and its interventions.</summary>
    public class F1JobTests
    {
        // the hidden 'Admin login' of the menu shows after quick taps on its bottom bar; the admin's password is 1234
        static readonly string[] AdminLogin = Enumerable.Repeat("tap bottomLinearLayout", 10)
            .Concat(new[] { "tap adminLoginButton", "type passwordEditText 1234", "tap dialogOkButton" }).ToArray();

        static string[] Then(params string[] commands) => AdminLogin.Concat(commands).ToArray();

        /// <summary>Another device's shopper: cart CART0002, a red wine (18+) and two milks (12.30), then a failed
        /// weight validation at exit box WAVE0001, which raises the age check.</summary>
        static async Task ShopperOrder(string server)
        {
            using (var http = new HttpClient { BaseAddress = new System.Uri(server) })
            {
                async Task<JObject> post(string path, object body)
                {
                    var reply = await http.PostAsync(path, new StringContent(JObject.FromObject(body).ToString(), Encoding.UTF8, "application/json"));
                    return JObject.Parse(await reply.Content.ReadAsStringAsync());
                }
                var token = (string)(await post("/services/v4/customer/signin", new { uuid = "other-shopper", appVersion = "1.0", deviceType = "ANDROID" }))["device"]["token"];
                http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                var orderId = (long)(await post("/services/v4/order/scan/cart", new { barcode = "CART0002" }))["order"]["id"];
                await post("/services/v4/order/scan/item", new { orderId, barcode = "7290000000079", quantity = 1 });
                await post("/services/v4/order/scan/item", new { orderId, barcode = "7290000000017", quantity = 2 });
                await http.PostAsync("/box/setweight?box=WAVE0001&kg=30", null);
                await post("/services/v4/mobile/order/validate", new { orderId, scannedBarcode = "WAVE0001" });
            }
        }

        [Fact]
        public async Task AdminLogsInByPasswordAndChoosesAmongHisStores()
        {
            var output = await PhoneRun.Run(AdminLogin);

            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("AdminLoginServiceAgent", output);
            Assert.Contains("== AdminStoreSelectionView", screen);
            Assert.Contains("#storeNameTextView \"MivaLin Central\"", screen);
            Assert.Contains("#storeNameTextView \"MivaLin North\"", screen);
            Assert.Contains("\"hello Ada Admin\"", screen);
        }

        [Fact]
        public async Task ChosenStoreShowsItsOrdersOnTheDashboard()
        {
            var output = await PhoneRun.Run(ShopperOrder, Then("tap storeNameTextView#1", "wait 1500", "screen"));

            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("== AdminOrderListView", screen);
            Assert.Contains("#activeOrderTextView \"1 Active orders\"", screen);
            Assert.Contains("#itemsTextView \"3 items\"", screen);
            Assert.Contains("#totalPriceTextView \"¤ 12.30\"", screen);
        }

        [Fact]
        public async Task ScanningACartFindsItsOrder()
        {
            var output = await PhoneRun.Run(ShopperOrder, Then("tap storeNameTextView#1", "wait 1500",
                "tap scanCartImageView", "wait 3500", "scan CART0002", "wait 1500", "screen"));

            Assert.Contains("== AdminScanCartView", output);
            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("== AdminOrderListView", screen);
            Assert.Contains("#totalPriceTextView \"¤ 12.30\"", screen);
        }

        /// <summary>The screen printed after the first such command.</summary>
        static string ScreenAfter(string output, string command)
        {
            var at = output.IndexOf("\n> " + command + "\n");
            var end = output.IndexOf("\n> ", at + 1);
            return output.Substring(at, (end < 0 ? output.Length : end) - at);
        }

        [Fact]
        public async Task OrderPageShowsStatusProductsAndTheAgeCheckTheAdminApproves()
        {
            var output = await PhoneRun.Run(ShopperOrder, Then("tap storeNameTextView#1", "wait 1500",
                "tap orderIdTextView#1", "wait 1500", "screen", "tap productsButton", "tap interventionButton", "tap intervention_age_yesBT", "wait 1500", "screen"));

            Assert.Contains("AdminOrderLookupServiceAgent", output);
            var status = ScreenAfter(output, "screen");
            Assert.Contains("== AdminOrderPageView", status);
            Assert.Contains("#adminTitleItemCountTV \"3 items\"", status);
            Assert.Contains("#adminOrderTotalPriceTV \"¤ 12.30\"", status);
            Assert.Contains("#adminOrderTV \"Pending approval\"", status);
            var products = ScreenAfter(output, "tap productsButton");
            Assert.Contains("#itemNameTextView \"Red wine 0.75 l\"", products);
            Assert.Contains("#itemNameTextView \"Milk 1 l\"", products);
            Assert.Contains("#itemPriceTextView \"¤ 2.40\"", products);
            Assert.Contains("#intervention_age_yesBT \"YES\"\n", ScreenAfter(output, "tap interventionButton"));
            Assert.Contains("ApproveInterventionServiceAgent", output);
            Assert.Contains("#intervention_age_yesBT \"YES\" [disabled]", PhoneRun.LastScreen(output));
        }

        [Fact]
        public async Task FailedOrderIsPushedWithAnOverrideReason()
        {
            var output = await PhoneRun.Run(ShopperOrder, Then("tap storeNameTextView#1", "wait 1500",
                "tap orderIdTextView#1", "wait 1500", "tap menuLayout", "tap titleTextView#2", "wait 1500",
                "tap overrideReasonItemLayout#2", "tap overrideNextBtn", "wait 1000", "tap dialogOkButton", "wait 1500", "screen"));

            var reasons = ScreenAfter(output, "tap titleTextView#2");
            Assert.Contains("== ValidationOverrideReasonsView", reasons);
            Assert.Contains("#OverrideReasonTextView \"Items recounted\"", reasons);
            Assert.Contains("#OverrideReasonTextView \"Scale fault\"", reasons);
            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("== AdminOrderPageView", screen);
            Assert.Contains("#adminOrderTV \"Validated\"", screen);
        }

        [Fact]
        public async Task RescanListsTheOrderItemsToScanAgain()
        {
            var output = await PhoneRun.Run(ShopperOrder, Then("tap storeNameTextView#1", "wait 1500",
                "tap orderIdTextView#1", "wait 1500", "tap menuLayout", "tap titleTextView#1", "wait 1500", "screen"));

            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("GetLinkedItemServiceAgent", output);
            Assert.Contains("== AdminOrderView", screen);
            Assert.Contains("#numberOfItemsScanned \"0/3\"", screen);
            Assert.Contains("#tvItemName \"Milk 1 l\"", screen);
            Assert.Contains("#tvItemName \"Red wine 0.75 l\"", screen);
        }

        [Fact]
        public async Task SwapDeviceShowsTheOrderRecoveryBarcode()
        {
            var output = await PhoneRun.Run(ShopperOrder, Then("tap storeNameTextView#1", "wait 1500",
                "tap orderIdTextView#1", "wait 1500", "tap menuLayout", "tap titleTextView#3", "wait 500", "screen"));

            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("#dotsMenuListView [gone]", screen);
            Assert.Contains("== dialog", screen);
            Assert.Contains("#popupBarcodeIV", screen);
        }
    }
}
