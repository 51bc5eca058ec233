using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MivaLin.Tests
{
    /// <summary>The admin's jobs (group F2), each from the program's start: eight quick taps under the shopper's menu
    /// reveal 'Admin login', the admin's PIN opens the store selection, whose side menu offers the admin's tasks.</summary>
    public class F2JobTests
    {
        static string[] AdminLogin(string pin = "1234") =>
            Enumerable.Repeat("tap bottomLinearLayout", 10)
                .Concat(new[] { "tap adminLoginButton", "type passwordEditText " + pin, "tap dialogOkButton", "wait 2500" }).ToArray();

        /// <summary>Before the phone starts, another shopper's device scans a cart and two milks and checks out at a
        /// wave box (validated); <paramref name="pushed"/>: the order went to the POS as well (pending payment).</summary>
        static Func<string, Task> AnotherShoppersOrder(bool pushed) => async url =>
        {
            using (var http = new HttpClient { BaseAddress = new Uri(url) })
            {
                async Task<JObject> post(string path, object body)
                {
                    var response = await http.PostAsync("/services/v4/" + path, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json"));
                    return JObject.Parse(await response.Content.ReadAsStringAsync());
                }
                var token = (string)(await post("customer/signin", new { uuid = "another-shopper", appVersion = "2.3.0", deviceType = "Android" }))["device"]["token"];
                http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                var orderId = (long)(await post("order/scan/cart", new { barcode = "CART0002" }))["order"]["id"];
                await post("order/scan/item", new { orderId, barcode = "7290000000017", quantity = 2 });
                Assert.Equal("Validated", (string)(await post("mobile/order/validate", new { orderId, scannedBarcode = "WAVE0002", cartNumber = 1 }))["order"]["status"]);
                if (pushed) await post("order/post", new { orderId });
            }
        };

        static string[] OpenTheOrder() => Then(AdminLogin(), "tap storeNameTextView#1", "wait 1500", "tap orderIdTextView", "wait 2000");

        static string[] Then(string[] first, params string[] more) => first.Concat(more).ToArray();

        /// <summary>J56, J57: the store's wave boxes, then one box, whose live weight and live camera image are read.</summary>
        [Fact]
        public async Task WavesListTheStoresBoxesAndOneBoxReadsItsLiveWeightAndImage()
        {
            var output = await PhoneRun.Run(Then(AdminLogin(),
                "tap storeNameTextView#1", "wait 1500",   // MivaLin Central
                "tap titleTextView#3", "wait 1500",       // side menu: hello, orders, waves
                "screen",
                "tap relativeLayout2#1", "wait 2500"));

            var list = output.Substring(output.LastIndexOf("\n> screen"));
            list = list.Substring(0, list.IndexOf("\n> ", 3));
            Assert.Contains("== OperatorBoxesListView", list);
            Assert.Contains("#waveTitleTV \"Exit 1\"", list);
            Assert.Contains("#waveTitleTV \"Exit 2\"", list);
            Assert.DoesNotContain("#numberTV \"3\"", list);   // the other store's box

            var box = PhoneRun.LastScreen(output);
            Assert.Contains("== OperatorBoxView", box);
            Assert.DoesNotContain("== dialog", box);
            var opened = output.Substring(output.LastIndexOf("\n> tap relativeLayout2#1"));
            Assert.Contains("GetLiveWeightServiceAgent", opened);
            Assert.Contains("GetLiveImageServiceAgent", opened);   // read only after the weight was
            Assert.DoesNotContain("!!", output);
        }

        /// <summary>J58: the manager-approval QR code pops up (after the server approved the code) and closes.</summary>
        [Fact]
        public async Task ManagerApprovalShowsItsQrCodeUntilClosed()
        {
            var output = await PhoneRun.Run(Then(AdminLogin(),
                "tap titleTextView#4", "wait 1500",   // side menu: hello, language, Sampling, managerApproval
                "screen",
                "tap closeButton"));

            var shown = output.Substring(output.LastIndexOf("\n> screen"));
            shown = shown.Substring(0, shown.IndexOf("\n> ", 3));
            Assert.Contains("ManagerApprovalServiceAgent", output);
            Assert.Contains("== dialog", shown);
            Assert.Contains("#barcodeImageView", shown);
            var closed = PhoneRun.LastScreen(output);
            Assert.Contains("== AdminStoreSelectionView", closed);
            Assert.DoesNotContain("== dialog", closed);
        }

        /// <summary>J59: the new password must be repeated; once changed, it is the admin's login.</summary>
        [Fact]
        public async Task ChangedPasswordIsTheNewAdminLogin()
        {
            var output = await PhoneRun.Run(Then(AdminLogin(),
                "tap titleTextView#6",                    // side menu: …, changePass
                "type changePasswordExistingET 1234",
                "type changePasswordNewPassET 4321",
                "type changePasswordRepeatET 432",
                "tap dialogOkButton", "wait 1000",
                "type changePasswordRepeatET 1",          // now "4321" as well
                "tap dialogOkButton", "wait 2000",
                "screen",
                "tap adminLogOutButton", "wait 2000")
                .Concat(AdminLogin("4321")).ToArray());

            var mismatch = output.Substring(output.IndexOf("\n> type changePasswordExistingET"));
            mismatch = mismatch.Substring(0, mismatch.IndexOf("\n> type changePasswordRepeatET 1"));
            Assert.DoesNotContain("ChangePasswordServiceAgent", mismatch);
            Assert.Matches("#changePassword_mismatch \"[^\"]+\"", mismatch);

            var changed = output.Substring(output.IndexOf("\n> screen"));
            changed = changed.Substring(0, changed.IndexOf("\n> ", 3));
            Assert.DoesNotContain("#changePasswordExistingET", changed);   // the dialog closed

            var last = PhoneRun.LastScreen(output);
            Assert.Contains("== AdminStoreSelectionView", last);
            Assert.Contains("Ada Admin\"", last);
        }

        /// <summary>J61: signing out from the side menu goes back to the shopper's scan-cart screen and its menu.</summary>
        [Fact]
        public async Task AdminSignOutReturnsToTheShoppersScanCartScreen()
        {
            var output = await PhoneRun.Run(Then(AdminLogin(), "tap adminLogOutButton", "wait 2000"));

            Assert.Contains("== AdminStoreSelectionView", output);
            var last = PhoneRun.LastScreen(output);
            Assert.Contains("== ScanCartActivity", last);
            Assert.Contains("#scanCartTextView", last);
            Assert.DoesNotContain("Ada Admin", last);
            Assert.DoesNotContain("#adminLogOutButton", last);
        }
    
        /// <summary>J52: the admin edits a validated order in the basket screen (adds a wine), and finishing the edit
        /// re-sends it to the POS: the order page shows the new total, pending payment.</summary>
        [Fact]
        public async Task EditedValidatedOrderIsResentToThePos()
        {
            var output = await PhoneRun.Run(AnotherShoppersOrder(pushed: false), Then(OpenTheOrder(),
                "tap menuLayout", "tap titleTextView#4", "wait 3500",   // dots menu: rescan, override, swapDevice, editOrder
                "scan 7290000000079", "wait 1500",        // red wine 9.90
                "screen",
                "tap titleTextView#4", "wait 3000"));     // side menu: transaction, carts, items, exitEditMode

            var editing = output.Substring(output.LastIndexOf("\n> screen"));
            editing = editing.Substring(0, editing.IndexOf("\n> ", 3));
            Assert.Contains("== MainActivity", editing);
            Assert.Contains("\"Admin mode - order ", editing);
            Assert.Contains("#titleCurrencyView \"¤ 12.30\"", editing);

            Assert.Contains("PostOrderServiceAgent", output.Substring(output.LastIndexOf("\n> tap titleTextView#4")));
            var page = PhoneRun.LastScreen(output);
            Assert.Contains("== AdminOrderPageView", page);
            Assert.Contains("#adminTitleItemCountTV \"3 items\"", page);
            Assert.Contains("#adminOrderTotalPriceTV \"¤ 12.30\"", page);
            Assert.Contains("#adminOrderTV \"Pending payment\"", page);
        }

        /// <summary>J53: an order already sent to the POS offers re-sending it (the cashier's dots menu): confirmed, it is
        /// posted again and the page says so.</summary>
        [Fact]
        public async Task PushedOrderIsRepostedToThePosFromTheDotsMenu()
        {
            var output = await PhoneRun.Run(AnotherShoppersOrder(pushed: true), Then(OpenTheOrder(),
                "tap menuLayout", "screen",
                "tap titleTextView#1",                    // dots menu: post, rescan, …
                "tap dialogOkButton", "wait 2000"));

            var page = output.Substring(output.LastIndexOf("\n> screen"));
            page = page.Substring(0, page.IndexOf("\n> ", 3));
            Assert.Contains("#adminOrderTV \"Pending payment\"", page);
            Assert.Contains("#titleTextView \"Re-send to POS\"", page);
            var confirm = output.Substring(output.LastIndexOf("\n> tap titleTextView#1"));
            Assert.Contains("#titleTextView \"Re-send the order?\"", confirm.Substring(0, confirm.IndexOf("\n> ", 3)));

            var last = PhoneRun.LastScreen(output);
            Assert.Contains("PostOrderServiceAgent", output.Substring(output.LastIndexOf("\n> tap dialogOkButton")));
            Assert.Contains("#titleTextView \"Order re-sent\"", last);
        }
    }
}
