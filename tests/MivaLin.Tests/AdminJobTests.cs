using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MivaLin.Tests
{
    /// <summary>The store staff's jobs, each from the program's start: quick taps under the shopper's menu reveal
    /// 'Admin login', the admin's PIN opens the store selection, whose side menu offers the admin's tasks: the orders
    /// dashboard, finding an order by its cart, the order page and its interventions, waves, approvals, password, edits.</summary>
    public class AdminJobTests
    {
        /// <summary>
        /// Ten taps under the shopper's menu reveal 'Admin login'. The default PIN is the one every
        /// test that calls AdminLogin() uses. The final wait lets the store selection load.
        /// </summary>
        static string[] AdminLogin(string pin = "1234") =>
            Enumerable.Repeat("tap bottomLinearLayout", 10)
                .Concat(new[] { "tap adminLoginButton", "type passwordEditText " + pin, "tap dialogOkButton", "wait 2500" }).ToArray();

        /// <summary>Before the phone starts, another shopper's device scans a cart and two milks and checks out at a
        /// wave box (validated); <paramref name="pushed"/>: the order went to the POS as well (pending payment).</summary>
        static Func<string, Task> AnotherShoppersOrder(bool pushed) => async url =>
        {
            var (http, orderId) = await CartScannedBy(url, "another-shopper", "CART0002");
            // Disposes the client once the setup calls are done.
            using (http)
            {
                await Post(http, "/services/v4/order/scan/item", new { orderId, barcode = "7290000000017", quantity = 2 });
                // The status is asserted so that a failing setup stops before the phone starts,
                // not later as a puzzling screen.
                Assert.Equal("Validated", (string)(await Post(http, "/services/v4/mobile/order/validate", new { orderId, scannedBarcode = "WAVE0002", cartNumber = 1 }))["order"]["status"]);
                // Only a pushed order is pending payment. Without this post it stays validated.
                if (pushed) await Post(http, "/services/v4/order/post", new { orderId });
            }
        };

        /// <summary>Another device on the server, signed in, has scanned the cart: its client (holding the device's
        /// token) and the order's id.</summary>
        static async Task<(HttpClient http, long orderId)> CartScannedBy(string server, string device, string cart)
        {
            var http = new HttpClient { BaseAddress = new Uri(server) };
            // The signin answer carries the device token. Every later call on this client sends it
            // as a bearer.
            var token = (string)(await Post(http, "/services/v4/customer/signin", new { uuid = device, appVersion = "2.3.0", deviceType = "Android" }))["device"]["token"];
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            return (http, (long)(await Post(http, "/services/v4/order/scan/cart", new { barcode = cart }))["order"]["id"]);
        }

        /// <summary>
        /// Every endpoint used here answers with a JSON object. Callers read fields from it and
        /// cast them, so a missing field fails at the cast.
        /// </summary>
        static async Task<JObject> Post(HttpClient http, string path, object body) =>
            JObject.Parse(await (await http.PostAsync(path, new StringContent(JObject.FromObject(body).ToString(), Encoding.UTF8, "application/json"))).Content.ReadAsStringAsync());

        /// <summary>
        /// The first store, then its first order.
        /// </summary>
        static string[] OpenTheOrder() => Then(AdminLogin(), "tap storeNameTextView#1", "wait 1500", "tap orderIdTextView", "wait 2000");

        static string[] Then(string[] first, params string[] more) => first.Concat(more).ToArray();

        /// <summary>The store's wave boxes, then one box, whose live weight (set on the box) and live camera
        /// image are read; resetting its scale reads the weight again.</summary>
        [Fact]
        public async Task WavesListTheStoresBoxesAndOneBoxReadsItsLiveWeightAndImage()
        {
            var output = await PhoneRun.Run(async url =>
            {
                // Sets the weight on the server before the phone starts, so the box's first live
                // read already sees 14.8 kg.
                using (var http = new HttpClient()) await http.PostAsync(url + "/box/setweight?box=WAVE0001&kg=14.8", null);
            }, Then(AdminLogin(),
                "tap storeNameTextView#1", "wait 1500",   // MivaLin Central
                "tap titleTextView#3", "wait 1500",       // side menu: hello, orders, waves
                "screen",
                "tap relativeLayout2#1", "wait 2500", "screen",
                "tap resetScaleBtn", "wait 2000"));

            var list = output.Substring(output.IndexOf("\n> screen"));
            // The slice starts with "\n> screen" itself. The search starts at 3 so that prefix is
            // skipped, and the slice ends where the next command begins. Every other "IndexOf("\n>
            // ", 3)" in this class cuts the same way.
            list = list.Substring(0, list.IndexOf("\n> ", 3));
            Assert.Contains("== OperatorBoxesListView", list);
            Assert.Contains("#waveTitleTV \"Exit 1\"", list);
            Assert.Contains("#waveTitleTV \"Exit 2\"", list);
            // Box 3 belongs to the other store and must not be listed here.
            Assert.DoesNotContain("#numberTV \"3\"", list);   // the other store's box

            // The box's screen is sliced from the tap that opened it, so the weight read comes
            // before the reset.
            var opened = output.Substring(output.LastIndexOf("\n> tap relativeLayout2#1"));
            var box = opened.Substring(opened.IndexOf("\n> screen"));
            box = box.Substring(0, box.IndexOf("\n> ", 3));
            Assert.Contains("== OperatorBoxView", box);
            Assert.DoesNotContain("== dialog", box);
            Assert.Contains("#weightTextView \"14.800 kg\"", box);
            Assert.Contains("#resetScaleBtn \"Reset scale\"", box);
            Assert.Contains("GetLiveWeightServiceAgent", opened);
            Assert.Contains("GetLiveImageServiceAgent", opened);   // read only after the weight was
            var reset = PhoneRun.LastScreen(output);
            Assert.Contains("#titleTextView \"Box reset\"", reset);
            Assert.Contains("#weightTextView \"0.000 kg\"", reset);   // read again: the reset cleared it
            Assert.DoesNotContain("!!", output);
        }

        /// <summary>The manager-approval QR code pops up (after the server approved the code) and closes.</summary>
        [Fact]
        public async Task ManagerApprovalShowsItsQrCodeUntilClosed()
        {
            // Side-menu rows are counted from 1, so adding a row shifts every index after it.
            var output = await PhoneRun.Run(Then(AdminLogin(),
                "tap titleTextView#5", "wait 1500",   // side menu: hello, language, currency, Sampling, managerApproval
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

        /// <summary>The new password must be repeated; once changed, it is the admin's login.</summary>
        [Fact]
        public async Task ChangedPasswordIsTheNewAdminLogin()
        {
            // "type" adds to a field's text. Typing "1" after "432" gives "4321", so the first OK
            // sees a mismatch and the second a match.
            var output = await PhoneRun.Run(Then(AdminLogin(),
                "tap titleTextView#7",                    // side menu: …, changePass
                "type changePasswordExistingET 1234",
                "type changePasswordNewPassET 4321",
                "type changePasswordRepeatET 432",
                "tap dialogOkButton", "wait 1000",
                "type changePasswordRepeatET 1",          // now "4321" as well
                "tap dialogOkButton", "wait 2000",
                "screen",
                "tap adminLogOutButton", "wait 2000")
                .Concat(AdminLogin("4321")).ToArray());

            var opened = ScreenAfter(output, "tap titleTextView#7");
            foreach (var error in new[] { "changePassword_invalidPassword", "changePAsswordNewPassInvalid", "changePassword_mismatch" })
                Assert.Matches("#" + error + " \"[^\"]+\" \\[invisible\\]", opened);   // no error line as the dialog opens
            // The slice runs from the first password field to the typing that completes the
            // repeat. It covers the first OK tap, so the mismatch must be caught on the phone,
            // without calling the server.
            var mismatch = output.Substring(output.IndexOf("\n> type changePasswordExistingET"));
            mismatch = mismatch.Substring(0, mismatch.IndexOf("\n> type changePasswordRepeatET 1"));
            Assert.DoesNotContain("ChangePasswordServiceAgent", mismatch);
            // The newline right after the text means no "[invisible]" flag: the mismatch line is
            // visible.
            Assert.Matches("#changePassword_mismatch \"[^\"]+\"\n", mismatch);   // shown

            var changed = output.Substring(output.IndexOf("\n> screen"));
            changed = changed.Substring(0, changed.IndexOf("\n> ", 3));
            Assert.DoesNotContain("#changePasswordExistingET", changed);   // the dialog closed

            var last = PhoneRun.LastScreen(output);
            // The second login uses "4321", so reaching the store selection shows the new password
            // took effect.
            Assert.Contains("== AdminStoreSelectionView", last);
            // The closing quote makes the name end the text.
            Assert.Contains("Ada Admin\"", last);
        }

        /// <summary>Signing out from the side menu goes back to the shopper's scan-cart screen and its menu.</summary>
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
    
        /// <summary>The admin edits a validated order in the basket screen (adds a wine), and finishing the edit
        /// re-sends it to the POS: the order page shows the new total, pending payment.</summary>
        [Fact]
        public async Task EditedValidatedOrderIsResentToThePos()
        {
            // 2 milks at 1.20 plus the wine at 9.90 make €12.30 and 3 items.
            var output = await PhoneRun.Run(AnotherShoppersOrder(pushed: false), Then(OpenTheOrder(),
                "tap menuLayout", "tap titleTextView#4", "wait 3500",   // dots menu: rescan, override, swapDevice, editOrder
                "scan 7290000000079", "wait 1500",        // red wine 9.90
                "screen",
                "tap titleTextView#4", "wait 3000"));     // side menu: transaction, carts, items, exitEditMode

            var editing = output.Substring(output.LastIndexOf("\n> screen"));
            editing = editing.Substring(0, editing.IndexOf("\n> ", 3));
            Assert.Contains("== MainActivity", editing);
            Assert.Contains("\"Admin mode - order ", editing);
            Assert.Contains("#titleCurrencyView \"€12.30\"", editing);

            // "tap titleTextView#4" runs twice: once in the dots menu to enter edit mode, once in
            // the side menu to leave it. LastIndexOf keeps only the exit, where the re-send must
            // happen.
            Assert.Contains("PostOrderServiceAgent", output.Substring(output.LastIndexOf("\n> tap titleTextView#4")));
            var page = PhoneRun.LastScreen(output);
            Assert.Contains("== AdminOrderPageView", page);
            Assert.Contains("#adminTitleItemCountTV \"3 items\"", page);
            Assert.Contains("#adminOrderTotalPriceTV \"€12.30\"", page);
            Assert.Contains("#adminOrderTV \"Pending payment\"", page);
        }

        /// <summary>An order that was never validated, edited (adds a wine), goes back to its page when the edit ends.</summary>
        [Fact]
        public async Task EditedOrderNeverValidatedGoesBackToItsPage()
        {
            // No validate call: the order was scanned but never validated.
            var output = await PhoneRun.Run(async url =>
                {
                    var (http, orderId) = await CartScannedBy(url, "another-shopper", "CART0002");
                    using (http) await Post(http, "/services/v4/order/scan/item", new { orderId, barcode = "7290000000017", quantity = 2 });
                }, Then(OpenTheOrder(), "tap menuLayout", "tap titleTextView#4", "wait 3500", "scan 7290000000079", "wait 1500", "screen",
                "tap titleTextView#4", "wait 3000"));     // side menu: exitEditMode

            Assert.Contains("#titleCurrencyView \"€12.30\"", output.Substring(output.LastIndexOf("\n> screen")));
            Assert.Contains("== AdminOrderPageView", PhoneRun.LastScreen(output));
        }

        /// <summary>Editing an order of a store that allows price overrides, the admin swipes a row, taps the drawn
        /// 'Override price' button, types the new price, and the order's total follows.</summary>
        [Fact]
        public async Task PriceOverriddenInEditModeChangesTheOrdersTotal()
        {
            // Wine in edit mode is row 1, so the override replaces 9.90 with 5.00.
            var output = await PhoneRun.Run(AnotherShoppersOrder(pushed: false), Then(OpenTheOrder(),
                "tap menuLayout", "tap titleTextView#4", "wait 3500",   // dots menu: editOrder
                "scan 7290000000079", "wait 1500",        // red wine 9.90
                "swipe lvItemsList#1 left", "tap \"Override price\"", "type newPriceValueEditText 5.00", "tap confirmButton", "wait 1500"));

            Assert.Contains("drawn \"Override price\"", ScreenAfter(output, "swipe lvItemsList#1 left"));
            Assert.Contains("#currentPriceValueTextView \"€9.90\"", ScreenAfter(output, "tap \"Override price\""));
            Assert.Contains("PriceOverrideServiceAgent", output);
            var basket = PhoneRun.LastScreen(output);
            Assert.Contains("#itemPrice \"€5.00\"", basket);
            Assert.Contains("#titleCurrencyView \"€7.40\"", basket);   // 2 milks 2.40 + the wine at 5.00
        }

        /// <summary>An admin editing an order sells a department item: picks the department among the suggestions
        /// for what was typed, types its price, and it is added to the order.</summary>
        [Fact]
        public async Task DepartmentItemSoldInEditModeIsAddedAtTheTypedPrice()
        {
            var output = await PhoneRun.Run(AnotherShoppersOrder(pushed: false), Then(OpenTheOrder(),
                "tap menuLayout", "tap titleTextView#4", "wait 3500",   // dots menu: editOrder
                "tap ManualBarcodeButton", "wait 1500", "tap departmentLayout", "type autocompleteTextView ak",
                "tap TextView#1", "type priceEditText 3.50", "tap manualButtonApproveBT", "wait 1500"));

            // The popup's list must appear with exactly this indentation in the printed screen.
            Assert.Contains("== popup\n  ListView\n    TextView \"01 - Bakery\"", ScreenAfter(output, "type autocompleteTextView ak"));
            Assert.Contains("#departmentTextView \"01 - Bakery\"", ScreenAfter(output, "tap TextView#1"));
            var basket = PhoneRun.LastScreen(output);
            Assert.Contains("#tvItemName \"Department sale\"", basket);
            Assert.Contains("#titleCurrencyView \"€5.90\"", basket);   // 2 milks 2.40 + 3.50
        }

        /// <summary>Selling by department in edit mode, the suggestions go when what is typed matches no department.</summary>
        [Fact]
        public async Task DepartmentSuggestionsGoWhenNothingMatches()
        {
            var output = await PhoneRun.Run(AnotherShoppersOrder(pushed: false), Then(OpenTheOrder(),
                "tap menuLayout", "tap titleTextView#4", "wait 3500",   // dots menu: editOrder
                "tap ManualBarcodeButton", "wait 1500", "tap departmentLayout", "type autocompleteTextView ak", "type autocompleteTextView x"));

            // The second "type" adds to "ak", so the field then holds "akx", which matches no
            // department.
            Assert.Contains("TextView \"01 - Bakery\"", ScreenAfter(output, "type autocompleteTextView ak"));
            Assert.DoesNotContain("== popup", ScreenAfter(output, "type autocompleteTextView x"));
        }

        /// <summary>An order already sent to the POS offers re-sending it (the cashier's dots menu): confirmed, it is
        /// posted again and the page says so.</summary>
        [Fact]
        public async Task PushedOrderIsRepostedToThePosFromTheDotsMenu()
        {
            // Pushed, the order is pending payment, and the dots menu's first row re-sends it.
            var output = await PhoneRun.Run(AnotherShoppersOrder(pushed: true), Then(OpenTheOrder(),
                "tap menuLayout", "screen",
                "tap titleTextView#1",                    // dots menu: post, rescan, …
                "tap dialogOkButton", "wait 2000"));

            var page = output.Substring(output.LastIndexOf("\n> screen"));
            page = page.Substring(0, page.IndexOf("\n> ", 3));
            Assert.Contains("#adminOrderTV \"Pending payment\"", page);
            Assert.Contains("#titleTextView \"Re-send to POS\"", page);
            Assert.Contains("#titleTextView \"Override\"", page);
            // The confirm dialog is read from the slice right after opening the first row.
            var confirm = output.Substring(output.LastIndexOf("\n> tap titleTextView#1"));
            Assert.Contains("#titleTextView \"Re-send the order?\"", confirm.Substring(0, confirm.IndexOf("\n> ", 3)));

            var last = PhoneRun.LastScreen(output);
            // AdminLogin also taps dialogOkButton, so only the last one is the re-send
            // confirmation.
            Assert.Contains("PostOrderServiceAgent", output.Substring(output.LastIndexOf("\n> tap dialogOkButton")));
            Assert.Contains("#titleTextView \"Order re-sent\"", last);
        }

        static string[] AsAdmin(params string[] commands) => Then(AdminLogin(), commands);

        /// <summary>
        /// Prices seen in these tests: wine 9.90, milk 1.20, cola 2.05.
        /// </summary>
        const string Wine = "7290000000079", Milk = "7290000000017", Cola = "7290000000024";

        /// <summary>Another device's shopper: cart CART0002, a red wine (18+) and two milks (12.30), then a failed
        /// weight validation at exit box WAVE0001, which raises the age check.</summary>
        static Task ShopperOrder(string server) => Order(server, "other-shopper", "CART0002", true, Wine, Milk, Milk);

        /// <summary>An order of another device on the server: the cart, the items one by one, and, if asked, a weight
        /// validation at exit box WAVE0001 that fails. Returns the order id.</summary>
        static async Task<long> Order(string server, string device, string cart, bool failAtExit, params string[] barcodes)
        {
            var (http, orderId) = await CartScannedBy(server, device, cart);
            using (http)
            {
                // Each barcode is one scan of quantity 1, so a barcode given twice is scanned
                // twice (two milks, not one of quantity 2).
                foreach (var barcode in barcodes) await Post(http, "/services/v4/order/scan/item", new { orderId, barcode, quantity = 1 });
                if (failAtExit)
                {
                    // Setting the box to 30 kg before validating makes the weight check fail on
                    // purpose. The validate answer is not read.
                    await http.PostAsync("/box/setweight?box=WAVE0001&kg=30", null);
                    await Post(http, "/services/v4/mobile/order/validate", new { orderId, scannedBarcode = "WAVE0001" });
                }
                return orderId;
            }
        }

        [Fact]
        public async Task AdminLogsInByPasswordAndChoosesAmongHisStores()
        {
            var output = await PhoneRun.Run(AdminLogin());

            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("AdminLoginServiceAgent", output);
            Assert.Contains("== AdminStoreSelectionView", screen);
            Assert.Contains("#storeNameTextView \"MivaLin Central\"", screen);
            Assert.Contains("#storeNameTextView \"MivaLin North\"", screen);
            Assert.Contains("\"Hello Ada Admin\"", screen);
        }

        [Fact]
        public async Task WrongPasswordIsAskedAgainSupervisorAndSamplerGoToTheirScreens()
        {
            // Like AdminLogin, but it waits less and prints the screen, so each run's last screen
            // is where that password led.
            static string[] login(string password) => Enumerable.Repeat("tap bottomLinearLayout", 10)
                .Concat(new[] { "tap adminLoginButton", "type passwordEditText " + password, "tap dialogOkButton", "wait 1500", "screen" }).ToArray();
            // Three separate runs, one per password. Only the supervisor's run places
            // ShopperOrder, so its order list has a €12.30 order.
            var runs = new[] { await PhoneRun.Run(login("1111")), await PhoneRun.Run(ShopperOrder, login("2345")), await PhoneRun.Run(login("3456")) };

            var wrong = PhoneRun.LastScreen(runs[0]);
            Assert.Contains("== ScanCartActivity", wrong);
            Assert.Contains("== dialog", wrong);
            Assert.Contains("#passwordEditText", wrong);
            // After a wrong password the store list is never fetched.
            Assert.DoesNotContain("GetStoreActivetiesServiceAgent", runs[0]);
            // the supervisor works in one store only: straight to its orders
            var supervisor = PhoneRun.LastScreen(runs[1]);
            Assert.Contains("== AdminOrderListView", supervisor);
            Assert.Contains("\"Hello Sam Supervisor\"", supervisor);
            Assert.Contains("#totalPriceTextView \"€12.30\"", supervisor);
            var sampler = PhoneRun.LastScreen(runs[2]);
            Assert.Contains("== SamplingStoreSelectionView", sampler);
            Assert.Contains("\"Hello Sue Sampler\"", sampler);
        }

        [Fact]
        public async Task DashboardListsTheStoreOrdersFindsOneByIdAndFiltersByStatus()
        {
            // Filled by the setup, and read only after the run.
            long failed = 0, open = 0, waiting = 0;
            var commands = AsAdmin("tap storeNameTextView#1", "wait 1500", "screen",
                "tap searchImageView", "type searchTextEdit (the open order)", "tap cancelButton",
                "tap filterImageContainer", "tap checkbox#2", "tap filterRelativeLayout", "wait 500", "screen");
            var output = await PhoneRun.Run(async server =>
            {
                failed = await Order(server, "shopper-1", "CART0002", true, Wine, Milk, Milk);
                // A cola with no exit validation: open, €2.05.
                open = await Order(server, "shopper-2", "BASK0001", false, Cola);
                // a wine that passed the weighing at exit box WAVE0002: validated, its age check waiting
                var (http, orderId) = await CartScannedBy(server, "shopper-3", "CART0001");
                // No weight is set for WAVE0002, so this weighing passes. The wine still leaves an
                // age check waiting.
                using (http) { await Post(http, "/services/v4/order/scan/item", new { orderId, barcode = Wine, quantity = 1 }); await Post(http, "/services/v4/mobile/order/validate", new { orderId, scannedBarcode = "WAVE0002" }); }
                waiting = orderId;
                // the search command names the order id, known only now (the phone reads its commands after this)
                commands[System.Array.IndexOf(commands, "type searchTextEdit (the open order)")] = "type searchTextEdit " + open;
            }, commands);

            // The first "screen" is the full list, before search and filter.
            var all = ScreenAfter(output, "screen");
            Assert.Contains("== AdminOrderListView", all);
            // Three orders: failed, open and waiting.
            Assert.Contains("#activeOrderTextView \"3 Active orders\"", all);
            Assert.Contains("#orderIdTextView \"" + failed + "\"", all);
            Assert.Contains("#totalPriceTextView \"€12.30\"", all);
            Assert.Contains("#orderIdTextView \"" + open + "\"", all);
            Assert.Contains("#totalPriceTextView \"€2.05\"", all);
            var found = ScreenAfter(output, "type searchTextEdit " + open);
            Assert.Contains("#activeOrderTextView \"1 Filtered orders\"", found);
            Assert.Contains("#orderIdTextView \"" + open + "\"", found);
            Assert.DoesNotContain("#orderIdTextView \"" + failed + "\"", found);
            // status filter 'pending approval': the orders whose age check waits, failed at the exit or validated
            Assert.Contains("#checkbox \"Pending approval\" [checked]", ScreenAfter(output, "tap checkbox#2"));
            var filtered = PhoneRun.LastScreen(output);
            // Failed and waiting both wait on an age check. The open order has none.
            Assert.Contains("#activeOrderTextView \"2 Filtered orders\"", filtered);
            Assert.Contains("#orderIdTextView \"" + failed + "\"", filtered);
            Assert.Contains("#orderIdTextView \"" + waiting + "\"", filtered);
            Assert.DoesNotContain("#orderIdTextView \"" + open + "\"", filtered);
        }

        [Fact]
        public async Task ScanningACartFindsItsOrder()
        {
            var output = await PhoneRun.Run(ShopperOrder, AsAdmin("tap storeNameTextView#1", "wait 1500",
                "tap scanCartImageView", "wait 3500", "scan CART0002", "wait 1500", "screen"));

            Assert.Contains("== AdminScanCartView", output);
            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("== AdminOrderListView", screen);
            Assert.Contains("#totalPriceTextView \"€12.30\"", screen);
        }

        /// <summary>The admin switches the scanner in the side menu: the next scan screen reads with the laser, without the camera's preview.</summary>
        [Fact]
        public async Task SwitchScannerRowTurnsTheNextScanScreenToTheLaser()
        {
            var output = await PhoneRun.Run(Then(AdminLogin(),
                "tap titleTextView#8", "wait 1500",       // side menu: hello, language, currency, sampling, managerApproval, changeServer, changePass, switchScanner
                "tap storeNameTextView#1", "wait 1500", "tap scanCartImageView", "wait 3500"));

            Assert.Contains("#titleTextView \"Switch scanner (Laser scanner)\"", ScreenAfter(output, "tap titleTextView#8"));
            var scan = PhoneRun.LastScreen(output);
            Assert.Contains("== AdminScanCartView", scan);
            // A gone scan area means no camera preview, so the laser reads.
            Assert.Contains("#scanAreaLinearLayout [gone]", scan);
        }

        /// <summary>The screen printed after the first such command.</summary>
        static string ScreenAfter(string output, string command)
        {
            // The trailing "\n" keeps "tap titleTextView#4" from matching a longer command such as
            // "#40". A command that never ran leaves at at −1, and Substring then throws, so a
            // missing command fails the test loudly.
            var at = output.IndexOf("\n> " + command + "\n");
            var end = output.IndexOf("\n> ", at + 1);
            // With no later command (end < 0), the slice runs to the end of the output.
            return output.Substring(at, (end < 0 ? output.Length : end) - at);
        }

        [Fact]
        public async Task OrderPageShowsStatusProductsAndTheAgeCheckTheAdminApproves()
        {
            var output = await PhoneRun.Run(ShopperOrder, AsAdmin("tap storeNameTextView#1", "wait 1500",
                "tap orderIdTextView#1", "wait 1500", "screen", "tap productsButton", "tap itemNameTextView#2", "tap closeButton",
                "tap interventionButton", "tap intervention_age_yesBT", "wait 1500", "screen"));

            Assert.Contains("AdminOrderLookupServiceAgent", output);
            var status = ScreenAfter(output, "screen");
            Assert.Contains("== AdminOrderPageView", status);
            Assert.Contains("#adminTitleItemCountTV \"3 items\"", status);
            Assert.Contains("#adminOrderTotalPriceTV \"€12.30\"", status);
            Assert.Contains("#adminOrderTV \"Pending approval\"", status);
            var products = ScreenAfter(output, "tap productsButton");
            Assert.Contains("#itemNameTextView \"Red wine 0.75 l\"", products);
            Assert.Contains("#itemNameTextView \"Milk 1 l\"", products);
            Assert.Contains("#itemPriceTextView \"€2.40\"", products);
            // The milk's item info: its weight samples (1.03, 1.04, 1.02 kg)
            Assert.Matches("#avgWeightTextView \"1.030\"(.|\n)*#samplesNumberTextView \"3\"(.|\n)*#stdTextView \"0.008\"", ScreenAfter(output, "tap itemNameTextView#2"));
            // The newline right after "YES" means the button is still enabled.
            Assert.Contains("#intervention_age_yesBT \"YES\"\n", ScreenAfter(output, "tap interventionButton"));
            Assert.Contains("#interventionTopTitle \"Check the shopper is at least 18\"", ScreenAfter(output, "tap interventionButton"));
            Assert.Contains("ApproveInterventionServiceAgent", output);
            // The same button disabled after approving, where it read plain "YES" before.
            Assert.Contains("#intervention_age_yesBT \"YES\" [disabled]", PhoneRun.LastScreen(output));
        }

        [Fact]
        public async Task RefusedAgeCheckRemovesTheWineFromTheOrder()
        {
            var output = await PhoneRun.Run(ShopperOrder, AsAdmin("tap storeNameTextView#1", "wait 1500",
                "tap orderIdTextView#1", "wait 1500", "tap interventionButton", "tap intervention_age_noBT",
                "tap interventionTopButton", "wait 1000", "swipe pullToRefresh down", "wait 1000", "screen", "tap productsButton"));

            var refused = ScreenAfter(output, "tap intervention_age_noBT");
            Assert.Contains("#interventionTitle \"Red wine 0.75 l\"", refused);
            // 'Done' with nothing after its text: enabled once the refusal was made.
            Assert.Contains("#interventionTopButton \"Done\"\n", refused);
            Assert.Contains("RemoveMultipleItemsServiceAgent", output);
            // the age check ends with the wine, also when the page, pulled down, looks the order up again: only the milk is left
            Assert.DoesNotContain("#intervention_age_noBT", ScreenAfter(output, "wait 1000"));
            Assert.DoesNotContain("#intervention_age_noBT", ScreenAfter(output, "screen"));
            var products = PhoneRun.LastScreen(output);
            Assert.Contains("#itemNameTextView \"Milk 1 l\"", products);
            Assert.DoesNotContain("Red wine", products);
        }

        [Fact]
        public async Task FailedOrderIsPushedWithAnOverrideReason()
        {
            var output = await PhoneRun.Run(ShopperOrder, AsAdmin("tap storeNameTextView#1", "wait 1500",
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
            var output = await PhoneRun.Run(ShopperOrder, AsAdmin("tap storeNameTextView#1", "wait 1500",
                "tap orderIdTextView#1", "wait 1500", "tap menuLayout", "tap titleTextView#1", "wait 3500", "screen", "scan " + Milk, "wait 1000", "screen"));

            Assert.Contains("GetLinkedItemServiceAgent", output);
            // Before rescanning, none of the 3 items has been scanned again.
            Assert.Contains("#numberOfItemsScanned \"0/3\"", ScreenAfter(output, "screen"));
            Assert.Contains("OrderRescanServiceAgent", output);
            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("== AdminOrderView", screen);
            // One milk scanned again counts 1 of 3 items and 1 of the 2 milks.
            Assert.Contains("#numberOfItemsScanned \"1/3\"", screen);
            Assert.Contains("#tvItemName \"Milk 1 l\"", screen);
            Assert.Contains("#tvItemName \"Red wine 0.75 l\"", screen);
            Assert.Contains("#tvQuantity \"1/2\"", screen);   // milk is sold by the unit: units, not a weight
        }

        [Fact]
        public async Task SwapDeviceShowsTheOrderRecoveryBarcode()
        {
            var output = await PhoneRun.Run(ShopperOrder, AsAdmin("tap storeNameTextView#1", "wait 1500",
                "tap orderIdTextView#1", "wait 1500", "tap menuLayout", "tap titleTextView#3", "wait 500", "screen"));

            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("#dotsMenuListView [gone]", screen);
            Assert.Contains("== dialog", screen);
            Assert.Contains("#popupBarcodeIV", screen);
        }

        /// <summary>Another phone scans the order's recovery barcode (as the app's OrderRecoveryBarcoder makes it)
        /// and takes the order over; the recovery barcode of an order that does not exist is answered as such.</summary>
        [Fact]
        public async Task RecoveryBarcodeTakesTheOrderOverOnAnotherPhone()
        {
            var commands = new[] { "wait 3500", "scan 7070000099999707", "wait 2000", "tap dialogOkButton", "wait 2500", "tap dialogOkButton",
                "scan (the recovery barcode)", "wait 2000", "tap dialogOkButton", "wait 3000", "tap eulaCloseBtn", "wait 3000" };
            long orderId = 0;
            var output = await PhoneRun.Run(async server =>
            {
                orderId = await Order(server, "other-shopper", "CART0002", false, Milk);
                // Index 6 is the "(the recovery barcode)" placeholder, so inserting commands
                // before it moves the slot. The code comes from the app's own generator, so the
                // phone reads it as a real order.
                commands[6] = "scan " + new Shared.MivaLin.Tools.Barcoder.OrderRecoveryBarcoder().generate(orderId);
            }, commands);

            // The first "wait 2500" follows the first recovery scan, whose code names no order.
            Assert.Contains("#titleTextView \"Order not found\"", ScreenAfter(output, "wait 2500"));
            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("== MainActivity", screen);
            Assert.Contains("#titleTextView \"Transaction " + orderId + "\"", screen);
            // The order held a single milk.
            Assert.Contains("#titleCurrencyView \"€1.20\"", screen);
        }

        /// <summary>An order whose validation failed shows the failure and the weight gap; the box now weighs a cola more: the
        /// admin adds the cola in edit mode, and leaving edit mode validates it again on its box.</summary>
        [Fact]
        public async Task EditedFailedOrderIsValidatedAgainOnItsBox()
        {
            var output = await PhoneRun.Run(async server =>
            {
                await Order(server, "other-shopper", "CART0002", true, Milk);
                // 12.5 + 1.03 + 1.6 = 15.13 kg, so after adding the cola the box matches.
                using (var http = new HttpClient()) await http.PostAsync(server + "/box/setweight?box=WAVE0001&kg=15.13", null);   // cart 12.5 + milk 1.03 + cola 1.6
            }, Then(OpenTheOrder(), "screen",
                "tap menuLayout", "tap titleTextView#4", "wait 3500",   // dots menu: rescan, override, swapDevice, editOrder
                "scan " + Cola, "wait 1500",
                "tap titleTextView#4", "wait 3000"));                 // side menu: transaction, carts, items, exitEditMode

            var failed = ScreenAfter(output, "screen");
            Assert.Contains("#adminOrderTV \"1 Validation failed\"", failed);
            // Expected weight is cart 12.5 + milk 1.03 = 13.53 kg. The box was set to 30 kg by
            // Order, so 30 − 13.53 = 16.470 kg over.
            Assert.Contains("#adminOrderBottomTV \"16.470 kg over the expected weight\"", failed);   // the box weighed 30 kg
            var page = PhoneRun.LastScreen(output);
            // LastIndexOf picks the side-menu exit from edit mode, not the dots-menu tap that
            // entered it.
            Assert.Contains("OrderValidateServiceAgent", output.Substring(output.LastIndexOf("\n> tap titleTextView#4")));
            Assert.Contains("== AdminOrderPageView", page);
            Assert.Contains("#adminOrderTV \"Validated\"", page);
        }
    }
}
