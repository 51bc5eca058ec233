/*
 * End-to-end tests of the shopper's basket: each test runs the app through PhoneRun with a script
 * of commands (wait, scan, tap, type, swipe, back, screen) and asserts on the printed output. Most
 * scripts begin with StartWithCart through After, so the basket is already open. Some runs also
 * take a callback that is given the server's base address. That callback calls the server as
 * another device or, through OnceTheOrderHasAnItem, as a store operator, alongside the phone.
 * Assertions often cut the output at "\n> command" markers, so a text is checked only between two
 * given commands.
 */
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
    /// <summary>The shopper's carts, scanning and basket, each job driven from the program's own start.</summary>
    public class BasketJobTests
    {
        // A new device scans a trolley, approves the EULA the server asks for, and reaches the basket.
        static readonly string[] StartWithCart = { "wait 3500", "scan CART0001", "wait 1500", "tap eulaCloseBtn", "wait 3500" };

        /// <summary>
        /// Prefixes the cart start so each test's own commands run on an open basket; for example,
        /// After("screen") yields the five start commands followed by "screen".
        /// </summary>
        static string[] After(params string[] commands) => StartWithCart.Concat(commands).ToArray();

        /// <summary>
        /// Serialises the anonymous body with JObject.FromObject, posts it as JSON and parses the
        /// reply as a JObject; the status code is not checked, and a reply that is not JSON makes
        /// JObject.Parse throw.
        /// </summary>
        static async Task<JObject> Post(HttpClient http, string path, object body) =>
            JObject.Parse(await (await http.PostAsync(path, new StringContent(JObject.FromObject(body).ToString(), Encoding.UTF8, "application/json"))).Content.ReadAsStringAsync());

        /// <summary>In the background: once the shopper's order (the first one the server opens, 1008) holds an item,
        /// a store operator signed in on the server does what is given.</summary>
        static Task OnceTheOrderHasAnItem(string url, Func<HttpClient, Task> then)
        {
            // The poll is started with Task.Run and its task is not kept, so returning
            // Task.CompletedTask below lets the phone script go on while the poll runs beside it.
            Task.Run(async () =>
            {
                using (var http = new HttpClient { BaseAddress = new Uri(url) })
                {
                    // The login token becomes the client's default bearer header, so both the
                    // order lookups and the action passed in as then carry it.
                    var login = await Post(http, "/security/login", new { user = "admin", password = "1234" });
                    http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", (string)login["token"]);
                    // 240 tries 500 ms apart bound the wait to about two minutes; if order 1008
                    // never gets an item, then is never called.
                    for (int i = 0; i < 240; i++)
                    {
                        // The null-conditional chain plus the "is JArray" pattern treats a missing
                        // order or missing items as "not yet"; a non-empty array means the phone's
                        // first scanned item has reached the server.
                        if ((await Post(http, "/services/v4/admin/order/lookup", new { orderId = 1008 }))["order"]?["items"] is JArray items && items.Count > 0)
                        {
                            // The return after then ends the loop, so the operator's action
                            // happens once, not on every later poll.
                            await then(http);
                            return;
                        }
                        await Task.Delay(500);
                    }
                }
            });
            return Task.CompletedTask;
        }

        [Fact]
        public async Task ScanningACartOpensTheOrderOnTheEmptyBasket()
        {
            // Only "screen" follows the cart start, so the asserts see the basket just after the
            // EULA was approved.
            var output = await PhoneRun.Run(After("screen"));

            Assert.Contains("Service called - MivaLin.ServiceAgent.ApproveEulaServiceAgent", output);
            Assert.DoesNotContain("failed: NullReferenceException", output);      // the header's bindings wait for the header
            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("== MainActivity", screen);
            // The total is €0.00 because no item has been scanned yet.
            Assert.Contains("#titleCurrencyView \"€0.00\"", screen);
            Assert.Contains("#titleTextView \"Transaction ", screen);
        }

        /// <summary>A shopper who closes the EULA without approving it stays on the cart screen, whose scanner reads again.</summary>
        [Fact]
        public async Task DecliningTheEulaStaysOnTheCartScreen()
        {
            // Built without After: "back" closes the EULA instead of tapping eulaCloseBtn, and a
            // second cart is scanned afterwards to show that the scanner still reads.
            var output = await PhoneRun.Run("wait 3500", "scan CART0001", "wait 1500", "back", "wait 2500", "screen", "scan CART0002", "wait 1500");

            var declined = output.Substring(output.IndexOf("\n> screen\n"));
            // Searching for "\n> " from index 3 skips the slice's own leading marker, so the cut
            // ends at the next command, "> scan CART0002".
            declined = declined.Substring(0, declined.IndexOf("\n> ", 3));
            Assert.Contains("== ScanCartActivity", declined);
            Assert.DoesNotContain("eulaCloseBtn", declined);
            // Only the output after the last CART0002 marker is searched, so the service call must
            // come from the second scan, not the first.
            Assert.Contains("ScanCartServiceAgent", output.Substring(output.LastIndexOf("\n> scan CART0002")));
        }

        [Fact]
        public async Task ScannedItemsAreListedAndPricedWithDepositLinkedChoiceMarkdownAndWeightLimit()
        {
            // Each scan waits 1500 ms for the server's reply before the next command acts on the
            // popup or row it opens.
            var output = await PhoneRun.Run(After(
                "scan 7290000000024", "wait 1500",                                      // cola with its bottle deposit
                "scan 7290000000109", "wait 1500", "tap itemRowConstraintLayout#2", "wait 1500", // bread: pick wholemeal
                "scan 7290000000062", "wait 1500", "type weightEditText 1500", "tap dialogOkButton", "wait 1500", // 1.5 kg at 30% off
                "scan 7290000000147", "wait 1500", "type weightEditText 9000", "tap dialogOkButton", "wait 1500", "screen")); // too heavy

            Assert.Contains("#titleTv \"Item could not be added\"", output);   // the linked-item choice
            Assert.Contains("#tvItemName \"White bread\"", output);
            Assert.Contains("#weightEditTextUom \"kg\"", output);               // the markdown weight popup
            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("#titleTextView \"Item too heavy\"", screen);
            Assert.Contains("#descriptionTextView \"An item may weigh at most 8 kg.\"", screen);
            Assert.Contains("#dialogOkButton \"OK\"", screen);
            Assert.Contains("#tvItemName \"Cola 1.5 l\"", screen);
            Assert.Contains("#tvDeposit \"Deposit\"", screen);
            Assert.Contains("#tvItemName \"Wholemeal bread\"", screen);
            Assert.Contains("#tvItemName \"Apples, marked down 30%\"", screen);
            Assert.DoesNotContain("Watermelon", screen);
            Assert.Contains("#titleCurrencyView \"€7.06\"", screen);             // 1.80 + 0.25 + 2.40 + 2.61
        }

        [Fact]
        public async Task PlusAndMinusOnARowChangeItsQuantityAndASwipedRowIsRemoved()
        {
            var output = await PhoneRun.Run(After(
                "scan 7290000000017", "wait 1500", "tap addButton", "wait 1500", "tap addButton", "wait 1500",
                "tap removeButton", "wait 1500", "screen",
                "scan 7290000000024", "wait 1500", "swipe lvItemsList#1 left", "tap \"Remove\"", "wait 1500"));  // the cola, swiped away

            // The output is cut before the cola scan so that LastScreen sees the basket after plus
            // and minus: milk goes 1 → 2 → 3 → 2, and 2 × €1.20 = €2.40.
            var screen = PhoneRun.LastScreen(output.Substring(0, output.IndexOf("\n> scan 7290000000024")));
            Assert.Contains("#quantitySelector \"2\"", screen);
            Assert.Contains("#titleCurrencyView \"€2.40\"", screen);
            // From the swipe onward: with the cola in the basket, the total is €2.40 + €2.05 =
            // €4.45; the cola's €2.05 is €1.80 plus the €0.25 deposit.
            var swiped = output.Substring(output.IndexOf("\n> swipe lvItemsList#1 left"));
            Assert.Contains("#titleCurrencyView \"€4.45\"", swiped);
            // The check stops at the next tap, so "Remove" must be drawn by the swipe itself,
            // before it is tapped.
            Assert.Contains("drawn \"Remove\"", swiped.Substring(0, swiped.IndexOf("\n> tap")));
            var removed = PhoneRun.LastScreen(output);
            Assert.DoesNotContain("Cola", removed);
            Assert.Contains("#tvItemName \"Milk 1 l\"", removed);
            // With the cola removed, the total falls back to the two milks' €2.40.
            Assert.Contains("#titleCurrencyView \"€2.40\"", removed);
        }

        [Fact]
        public async Task ABarcodeTypedByHandIsAdded()
        {
            var output = await PhoneRun.Run(After(
                "tap ManualBarcodeButton", "wait 500", "type manualBarcodeEditText 7290000000031", "tap confirmButton", "wait 1500", "screen"));

            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("#tvItemName \"Yogurt\"", screen);
            Assert.Contains("#tvPromo \"3 for 2.00\"", screen);
            // A single yogurt costs €0.90; the promotion is only shown on the row, because one
            // item does not reach "3 for 2.00".
            Assert.Contains("#titleCurrencyView \"€0.90\"", screen);
        }

        [Fact]
        public async Task ABundleRowShowsItsItemsInAPopup()
        {
            var output = await PhoneRun.Run(After("scan 7290000000130", "wait 1500", "tap viewItemsButton", "wait 1000", "screen"));

            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("#bundledItemsQuantity \"2 items\"", screen);
            Assert.Contains("#unitPrice \"€3.00\"", screen);
            // The search starts at the dialog, so the item names are matched inside the popup, not
            // among the basket rows.
            var popup = screen.Substring(screen.IndexOf("== dialog"));
            Assert.Contains("#itemDescription \"Bundle - Breakfast bundle\"", popup);
            Assert.Contains("#tvItemName \"Milk 1 l\"", popup);
            Assert.Contains("#tvItemName \"White bread\"", popup);
            Assert.Contains("#itemTotalPrice \"€3.00\"", popup);
        }

        [Fact]
        public async Task AGiftCardIsSoldOnceItsActivationCodeIsScanned()
        {
            // The gift card's barcode opens the validation view; only the second scan, its
            // activation code, puts it on the order.
            var output = await PhoneRun.Run(After("scan 7290000000093", "wait 2500", "screen", "scan 6001234567890", "wait 2000", "screen"));

            Assert.Contains("== GiftCardValidationView", output);
            Assert.Contains("#giftCardInstructionsTextView \"Scan the activation code on the back of the gift card\"", output);
            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("== MainActivity", screen);
            Assert.Contains("#tvItemName \"Gift card 25\"", screen);
            Assert.Contains("#titleCurrencyView \"€25.00\"", screen);
        }

        [Fact]
        public async Task AnOrderOfAnotherDeviceIsTakenOverByScanningItsBarcode()
        {
            // The callback signs in as a second device and builds its order; asserting id 1008
            // pins the number the phone then scans by hand.
            var output = await PhoneRun.Run(async url =>
            {
                // another phone opens an order (the first one the server opens, 1008) with a cart and an item
                using (var http = new HttpClient { BaseAddress = new Uri(url) })
                {
                    var device = await Post(http, "/services/v4/customer/signin", new { uuid = "other-phone", appVersion = "1.0", deviceType = "ANDROID" });
                    // The sign-in reply's device token authorises the cart and item scans as that
                    // other phone.
                    http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", (string)device["device"]["token"]);
                    Assert.Equal(1008L, (long)(await Post(http, "/services/v4/order/scan/cart", new { barcode = "CART0002" }))["order"]["id"]);
                    await Post(http, "/services/v4/order/scan/item", new { orderId = 1008, barcode = "7290000000024", quantity = 1 });
                }
            }, "wait 3500", "scan 1008", "wait 1000", "screen", "tap dialogOkButton", "wait 2000", "tap eulaCloseBtn", "wait 2500", "screen");

            // Taking the order over first asks for confirmation; after OK, this device is asked
            // for its own EULA approval.
            Assert.Contains("#titleTextView \"Continue this order here?\"", output);
            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("== MainActivity", screen);
            Assert.Contains("#tvItemName \"Cola 1.5 l\"", screen);
            // The total of €2.05 is the cola's €1.80 plus its €0.25 deposit, carried over from the
            // other device.
            Assert.Contains("#titleCurrencyView \"€2.05\"", screen);
        }

        [Fact]
        public async Task SeveralCartsAreScannedAndOneIsRemovedAgain()
        {
            var output = await PhoneRun.Run("wait 1000", "tap moreThanOneCartButton", "wait 3500", "scan CART0001", "wait 1500", "scan CART0002", "wait 2000",
                "screen", "tap removeCartButton", "wait 3500", "scan CART0001", "wait 2000", "tap eulaCloseBtn", "wait 2000",
                "tap headerMenuImage", "tap titleTextView#2", "wait 2000", "screen");

            var both = output.Substring(output.IndexOf("\n> screen"));
            Assert.Contains("#scanCartsTextView \"Scan each of your carts\"", both);
            // The trailing "\n" makes "2" match the whole row number, and the cut at
            // removeCartButton checks the screen while both carts are still listed.
            Assert.Contains("#rowNumber \"2\"\n", both.Substring(0, both.IndexOf("\n> tap removeCartButton")));
            Assert.Contains("== RemoveCartView", output);
            // After a cart is removed, a cart is scanned again, so ScanCartServiceAgent must
            // appear after that tap.
            Assert.Contains("Service called - MivaLin.ServiceAgent.ScanCartServiceAgent", output.Substring(output.IndexOf("> tap removeCartButton")));
            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("== ScanMultipleCartsView", screen);
            Assert.Contains("#rowNumber \"1\"", screen);
            Assert.DoesNotContain("#rowNumber \"2\"", screen);
        }

        [Fact]
        public async Task PullingTheListDownShowsWhatTheStaffAddedToTheOrder()
        {
            // Once the milk reaches the server, the operator adds a yogurt to order 1008 directly;
            // the phone learns of it only by refreshing.
            var output = await PhoneRun.Run(
                url => OnceTheOrderHasAnItem(url, http => Post(http, "/services/v4/order/scan/item/admin", new { orderId = 1008, barcode = "7290000000031", quantity = 1 })),
                After("scan 7290000000017", "wait 3000", "screen", "swipe itemsRefreshLayout down", "wait 1500", "screen"));

            var refreshed = output.Substring(output.IndexOf("\n> swipe itemsRefreshLayout"));
            // The output minus the refreshed tail is everything before the swipe, where Yogurt
            // must not appear yet.
            Assert.DoesNotContain("Yogurt", output.Substring(0, output.Length - refreshed.Length));
            Assert.Contains("Service called - MivaLin.ServiceAgent.OrderLookupServiceAgent", refreshed);
            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("#tvItemName \"Yogurt\"", screen);
            Assert.Contains("#tvItemName \"Milk 1 l\"", screen);
            // The total is €1.20 milk + €0.90 yogurt = €2.10.
            Assert.Contains("#titleCurrencyView \"€2.10\"", screen);
        }

        [Fact]
        public async Task AnItemScannedOfflineIsSyncedWhenTheNetworkIsBack()
        {
            // Once the milk is on the order, the server's network is cut for 8 seconds, so the
            // yogurt is scanned offline; the cola is scanned after the 7-second wait, when the
            // network is back.
            var output = await PhoneRun.Run(
                url => OnceTheOrderHasAnItem(url, http => Post(http, "/net/down?seconds=8", new { })),
                After("scan 7290000000017", "wait 3000", "scan 7290000000031", "wait 2000", "screen", "tap dialogOkButton", "wait 7000", "scan 7290000000024", "wait 3000", "screen"));

            // The second Substring argument is a length: the gap between the first screen and the
            // dialog tap, so only the offline screen is searched.
            var offline = output.Substring(output.IndexOf("\n> screen"), output.IndexOf("\n> tap dialogOkButton") - output.IndexOf("\n> screen"));
            Assert.Contains("#titleTextView \"No connection\"", offline);
            Assert.Contains("#tvItemName \"7290000000031\"", offline);        // kept by its barcode until the server prices it
            Assert.Contains("Service called - MivaLin.ServiceAgent.OrderSyncServiceAgent", output);
            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("#tvItemName \"Yogurt\"", screen);
            Assert.Contains("#tvItemName \"Cola 1.5 l\"", screen);
            // The total is €1.20 milk + €0.90 yogurt + €2.05 cola = €4.15.
            Assert.Contains("#titleCurrencyView \"€4.15\"", screen);
        }

        [Fact]
        public async Task ItemErrorsOfAnOfflineSyncAreListedAndAChosenLinkedItemIsAdded()
        {
            // Offline, the linked bread and the unknown barcode 7290000000999 are both kept; the
            // cola scan after the outage brings the sync whose item errors are then listed.
            var output = await PhoneRun.Run(
                url => OnceTheOrderHasAnItem(url, http => Post(http, "/net/down?seconds=8", new { })),
                After("scan 7290000000017", "wait 3000", "scan 7290000000109", "wait 2000", "tap dialogOkButton", "scan 7290000000999", "wait 7000",
                    "scan 7290000000024", "wait 3000", "screen", "tap actionButton", "wait 1000", "tap itemRowConstraintLayout#2", "wait 2500", "screen",
                    "tap doneButton", "wait 2500", "screen"));

            // The same length-based slice keeps the errors screen that was printed before
            // "Resolve" is tapped.
            var errors = output.Substring(output.IndexOf("\n> screen"), output.IndexOf("\n> tap actionButton") - output.IndexOf("\n> screen"));
            Assert.Contains("== OnlineItemErrorsView", errors);
            Assert.Contains("#titleTextView \"Linked item not available offline\"", errors);
            Assert.Contains("#titleTextView \"Bread (choose the loaf)\"", errors);
            Assert.Contains("#errorTextView \"Item not found\"", errors);          // the barcode the catalogue does not know
            Assert.Contains("#detailsTextView \"7290000000999\"", errors);
            Assert.Contains("#doneButton \"Done\"", errors);
            Assert.Matches("#actionButton\n *TextView \"Resolve\"", errors);   // the linked item's row offers its action
            // This covers the output from choosing the wholemeal loaf up to Done, where the
            // resolved error row must be gone.
            var handled = output.Substring(output.IndexOf("\n> tap itemRowConstraintLayout#2"), output.IndexOf("\n> tap doneButton") - output.IndexOf("\n> tap itemRowConstraintLayout#2"));
            Assert.DoesNotContain("Bread (choose the loaf)", handled);
            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("== MainActivity", screen);
            Assert.Contains("#tvItemName \"Wholemeal bread\"", screen);
            Assert.Contains("#titleCurrencyView \"€5.65\"", screen);             // 1.20 + 2.05 + 2.40
        }
    }
}
