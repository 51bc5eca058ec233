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

        const string Wine = "7290000000079", Milk = "7290000000017", Cola = "7290000000024";

        /// <summary>Another device's shopper: cart CART0002, a red wine (18+) and two milks (12.30), then a failed
        /// weight validation at exit box WAVE0001, which raises the age check.</summary>
        static Task ShopperOrder(string server) => Order(server, "other-shopper", "CART0002", true, Wine, Milk, Milk);

        /// <summary>An order of another device on the server: the cart, the items one by one, and, if asked, a weight
        /// validation at exit box WAVE0001 that fails. Returns the order id.</summary>
        static async Task<long> Order(string server, string device, string cart, bool failAtExit, params string[] barcodes)
        {
            using (var http = new HttpClient { BaseAddress = new System.Uri(server) })
            {
                async Task<JObject> post(string path, object body)
                {
                    var reply = await http.PostAsync(path, new StringContent(JObject.FromObject(body).ToString(), Encoding.UTF8, "application/json"));
                    return JObject.Parse(await reply.Content.ReadAsStringAsync());
                }
                var token = (string)(await post("/services/v4/customer/signin", new { uuid = device, appVersion = "1.0", deviceType = "ANDROID" }))["device"]["token"];
                http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                var orderId = (long)(await post("/services/v4/order/scan/cart", new { barcode = cart }))["order"]["id"];
                foreach (var barcode in barcodes) await post("/services/v4/order/scan/item", new { orderId, barcode, quantity = 1 });
                if (failAtExit)
                {
                    await http.PostAsync("/box/setweight?box=WAVE0001&kg=30", null);
                    await post("/services/v4/mobile/order/validate", new { orderId, scannedBarcode = "WAVE0001" });
                }
                return orderId;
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
        public async Task WrongPasswordIsAskedAgainSupervisorAndSamplerGoToTheirScreens()
        {
            static string[] login(string password) => Enumerable.Repeat("tap bottomLinearLayout", 10)
                .Concat(new[] { "tap adminLoginButton", "type passwordEditText " + password, "tap dialogOkButton", "wait 1500", "screen" }).ToArray();
            var runs = new[] { await PhoneRun.Run(login("1111")), await PhoneRun.Run(ShopperOrder, login("2345")), await PhoneRun.Run(login("3456")) };

            var wrong = PhoneRun.LastScreen(runs[0]);
            Assert.Contains("== ScanCartActivity", wrong);
            Assert.Contains("== dialog", wrong);
            Assert.Contains("#passwordEditText", wrong);
            Assert.DoesNotContain("GetStoreActivetiesServiceAgent", runs[0]);
            // the supervisor works in one store only: straight to its orders
            var supervisor = PhoneRun.LastScreen(runs[1]);
            Assert.Contains("== AdminOrderListView", supervisor);
            Assert.Contains("\"hello Sam Supervisor\"", supervisor);
            Assert.Contains("#totalPriceTextView \"¤ 12.30\"", supervisor);
            var sampler = PhoneRun.LastScreen(runs[2]);
            Assert.Contains("== SamplingStoreSelectionView", sampler);
            Assert.Contains("\"hello Sue Sampler\"", sampler);
        }

        [Fact]
        public async Task DashboardListsTheStoreOrdersFindsOneByIdAndFiltersByStatus()
        {
            long failed = 0, open = 0;
            var commands = Then("tap storeNameTextView#1", "wait 1500", "screen",
                "tap searchImageView", "type searchTextEdit (the open order)", "tap cancelButton",
                "tap filterImageContainer", "tap checkbox#2", "tap filterRelativeLayout", "wait 500", "screen");
            var output = await PhoneRun.Run(async server =>
            {
                failed = await Order(server, "shopper-1", "CART0002", true, Wine, Milk, Milk);
                open = await Order(server, "shopper-2", "BASK0001", false, Cola);
                // the search command names the order id, known only now (the phone reads its commands after this)
                commands[System.Array.IndexOf(commands, "type searchTextEdit (the open order)")] = "type searchTextEdit " + open;
            }, commands);

            var all = ScreenAfter(output, "screen");
            Assert.Contains("== AdminOrderListView", all);
            Assert.Contains("#activeOrderTextView \"2 Active orders\"", all);
            Assert.Contains("#orderIdTextView \"" + failed + "\"", all);
            Assert.Contains("#totalPriceTextView \"¤ 12.30\"", all);
            Assert.Contains("#orderIdTextView \"" + open + "\"", all);
            Assert.Contains("#totalPriceTextView \"¤ 2.05\"", all);
            var found = ScreenAfter(output, "type searchTextEdit " + open);
            Assert.Contains("#activeOrderTextView \"1 Filtered orders\"", found);
            Assert.Contains("#orderIdTextView \"" + open + "\"", found);
            Assert.DoesNotContain("#orderIdTextView \"" + failed + "\"", found);
            // status filter 'pending approval': the order whose age check waits
            Assert.Contains("#checkbox \"filterPendingApproval\" [checked]", ScreenAfter(output, "tap checkbox#2"));
            var filtered = PhoneRun.LastScreen(output);
            Assert.Contains("#activeOrderTextView \"1 Filtered orders\"", filtered);
            Assert.Contains("#orderIdTextView \"" + failed + "\"", filtered);
            Assert.DoesNotContain("#orderIdTextView \"" + open + "\"", filtered);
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
        public async Task RefusedAgeCheckRemovesTheWineFromTheOrder()
        {
            var output = await PhoneRun.Run(ShopperOrder, Then("tap storeNameTextView#1", "wait 1500",
                "tap orderIdTextView#1", "wait 1500", "tap interventionButton", "tap intervention_age_noBT",
                "tap interventionTopButton", "wait 1000", "swipe pullToRefresh down", "wait 1000", "tap productsButton"));

            var refused = ScreenAfter(output, "tap intervention_age_noBT");
            Assert.Contains("#interventionTitle \"Red wine 0.75 l\"", refused);
            Assert.Contains("#interventionTopButton \"Done\"\n", refused);
            Assert.Contains("RemoveMultipleItemsServiceAgent", output);
            Assert.Contains("#intervention_age_noBT \"NO\" [disabled]", ScreenAfter(output, "wait 1000"));
            // pulled down, the page looks the order up again: only the milk is left
            var products = PhoneRun.LastScreen(output);
            Assert.Contains("#itemNameTextView \"Milk 1 l\"", products);
            Assert.DoesNotContain("Red wine", products);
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
        public async Task RescanCountsTheOrderItemsScannedAgain()
        {
            var output = await PhoneRun.Run(ShopperOrder, Then("tap storeNameTextView#1", "wait 1500",
                "tap orderIdTextView#1", "wait 1500", "tap menuLayout", "tap titleTextView#1", "wait 3500", "screen", "scan " + Milk, "wait 1000", "screen"));

            Assert.Contains("GetLinkedItemServiceAgent", output);
            Assert.Contains("#numberOfItemsScanned \"0/3\"", ScreenAfter(output, "screen"));
            Assert.Contains("OrderRescanServiceAgent", output);
            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("== AdminOrderView", screen);
            Assert.Contains("#numberOfItemsScanned \"1/3\"", screen);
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
