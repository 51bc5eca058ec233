using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MivaLin.Tests
{
    /// <summary>Bags, checkout and payment, each run from the program's start through the host.</summary>
    public class CheckoutAndPaymentJobTests
    {
        // a new device: scan a cart (approving the EULA it asks for), then scan the given items
        static IEnumerable<string> Basket(params string[] barcodes)
        {
            // This is the same cart start as in the basket tests. A basket with no barcodes still
            // ends on the approved order.
            var commands = new List<string> { "wait 3500", "scan CART0001", "wait 1500", "tap eulaCloseBtn", "wait 3500" };
            foreach (var barcode in barcodes) { commands.Add("scan " + barcode); commands.Add("wait 1500"); }
            return commands;
        }

        // the basket, then to checkout and the exit's wave box
        static IEnumerable<string> AtTheExit(params string[] barcodes) =>
            Basket(barcodes).Concat(new[] { "tap checkoutButton", "wait 3500", "scan WAVE0001", "wait 3000" });

        /// <summary>
        /// The last printed transaction number is the current order. Last throws if none was
        /// printed.
        /// </summary>
        static string OrderId(string printed) => Regex.Matches(printed, "\"Transaction (\\d+)\"").Last().Groups[1].Value;

        /// <summary>
        /// This Post throws on a non-success status, so a refused call fails the test.
        /// </summary>
        static async Task<string> Post(string url, string json = null, string token = null)
        {
            using (var http = new HttpClient())
            {
                var request = new HttpRequestMessage(HttpMethod.Post, url);
                if (json != null) request.Content = new StringContent(json, Encoding.UTF8, "application/json");
                if (token != null) request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
                var response = await http.SendAsync(request);
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync();
            }
        }

        // the screens printed by the "screen" commands (and "@" marks), in order
        static List<string> Screens(string output) =>
            Regex.Split(output, "\n> screen\n").Skip(1).Select(s => s.Split("\n> ")[0]).ToList();

        // In store 2 the bag banner comes up at checkout; the shopper takes two reusable bags, which go on the order
        // (own bags: weighed at the exit, not charged)
        [Fact]
        public async Task BagBannerAtCheckoutAddsTheChosenBags()
        {
            // The plus is tapped twice on the second row, giving the quantity of 2 asserted below.
            var output = await PhoneRun.Run(new[] { "wait 3500", "scan CART0101", "wait 1500", "tap eulaCloseBtn", "wait 3500", "scan 7290000000017", "wait 1500",
                "tap checkoutButton", "wait 2000", "screen", "tap confirmButton", "wait 3000", "tap knownItemRowPlusButton#2", "tap knownItemRowPlusButton#2", "screen",
                "tap byobDoneButton", "wait 3000", "screen", "wait 500", "scan WAVE0101", "wait 3000", "screen" });

            var screens = Screens(output);
            Assert.Contains("#confirmButton", screens[0].Substring(screens[0].IndexOf("== dialog")));
            Assert.Contains("== KnownItemsView", screens[1]);
            Assert.Matches("#knownItemRowTextView \"Reusable bag\"\n.*\n.*#knownItemRowQuantityTextView \"2\"", screens[1]);
            Assert.Contains("Service called - MivaLin.ServiceAgent.AddShoppingBagsServiceAgent", output);
            Assert.Contains("== GoToCheckoutView", screens[2]);
            Assert.Contains("== PosPaymentView", screens[3]);
            // €1.20 is the milk alone, so the two bags add nothing to the total.
            Assert.Contains("#totalVatIncludedTextView \"€1.20\"", screens[3]);
        }

        // To checkout, exit wave barcode (another store's is refused), validation, posted to the till, the cashier
        // takes the money, the push moves the phone on to rating, the rating is sent and the phone is ready for the next shopper;
        // without the push (a store whose pub/sub port is closed) pulling the till screen down learns that the order was paid
        [Fact]
        public async Task CheckoutPaidAtTheCashierThenRated()
        {
            // At each "@" the cashier pays the order whose number was printed last.
            var output = await PhoneRun.RunMarked((server, printed) => Post(server + "/pos/pay?orderId=" + OrderId(printed)),
                Basket("7290000000017", "7290000000024").Concat(new[] { "tap checkoutButton", "wait 3500", "screen", "scan WAVE0101", "wait 2500", "tap dialogOkButton", "scan WAVE0001", "wait 3000", "screen",
                    "@", "wait 3000", "screen", "type rateRatingBar 4", "type rateEditText Quick and easy", "tap rateFinishButton", "wait 3000", "screen",
                    "tap titleTextView#4", "wait 3000", "screen", "tap viewHistoricalTransactionBtn", "wait 3000", "screen" }).ToArray());

            var screens = Screens(output);
            Assert.Contains("== GoToCheckoutView", screens[0]);
            Assert.Contains("#splitBillButton \"SPLIT BILL\"", screens[0]);
            Assert.Contains("#totalVatIncludedTextView \"€3.25\"", screens[0]);
            // The slice between the refused wave scan and its dialog tap holds the refusal.
            var refused = output.Substring(output.IndexOf("\n> wait 2500"));
            Assert.Contains("#titleTextView \"Not an exit code\"", refused.Substring(0, refused.IndexOf("\n> tap dialogOkButton")));
            Assert.Contains("== PosPaymentView", screens[1]);
            Assert.Contains("#totalVatIncludedTextView \"€3.25\"", screens[1]);
            Assert.Contains("#webview <Verify cart>", screens[1]);                // the till's page (an asset) loaded
            // Only one post despite two wave scans: the refused code posts nothing.
            Assert.Single(Regex.Matches(output, "Service called - .*PostOrderServiceAgent"));
            // The screen printed at the "@" mark is [2], so the rating screen is [3].
            Assert.Contains("== RateYourExperienceView", screens[3]);
            Assert.Contains("#titleTextView \"Rate your visit\"", screens[3]);
            Assert.Contains("Service called - MivaLin.ServiceAgent.ShoppingExperienceServiceAgent", output);
            Assert.Contains("== ScanCartActivity", screens[4]);

            // The history lists the paid order; its invoice opens
            Assert.Contains("== HistoricalTransactionsView", screens[5]);
            Assert.Contains("#historicalTransactionAmount \"€3.25\"", screens[5]);
            Assert.Contains("== InvoiceView", screens[6]);
            Assert.Contains("#totalVatIncludedTextView \"€3.25\"", screens[6]);
            Assert.Contains("Service called - MivaLin.ServiceAgent.GetInvoiceImageServiceAgent", output);

            // A unique file per run keeps concurrent runs from sharing a seed.
            var seed = Path.Combine(Path.GetTempPath(), "mivalin-seed-" + Guid.NewGuid().ToString("N") + ".json");
            // Port 1 keeps the push from arriving. The text must match exactly; otherwise Replace
            // changes nothing and the push still comes.
            File.WriteAllText(seed, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")).Replace("\"pubSubPort\": 5672", "\"pubSubPort\": 1"));
            try
            {
                // the cashier takes the money for the shopper's order (the first one the server opens) once it is at the till
                output = await PhoneRun.RunSessions(new[] { "--data", seed }, null, server =>
                {
                    Task.Run(async () =>
                    {
                        // Pays until the server reports "Paid", that is once the order reaches the
                        // till. It gives up after 240 tries of 500 ms.
                        for (int i = 0; i < 240 && !(await Post(server + "/pos/pay?orderId=1008")).Contains("\"Paid\""); i++) await Task.Delay(500);
                    });
                    return Task.CompletedTask;
                }, AtTheExit("7290000000017").Concat(new[] { "screen", "swipe refreshLayout down", "wait 3000", "screen" }).ToArray());
            }
            finally
            {
                // Deleted even if the run throws.
                File.Delete(seed);
            }

            screens = Screens(output);
            Assert.Contains("== PosPaymentView", screens[0]);
            // Without the push, only the pull-down's order list call learns of the payment.
            Assert.Contains("Service called - MivaLin.ServiceAgent.OrderListServiceAgent", output);
            Assert.Contains("== RateYourExperienceView", screens[1]);
        }

        // The wave box weighs far more than the order holds: the validation fails and the shopper is sent to the
        // attendant with the reason; "try again" validates anew at the wave box; back returns to the basket
        [Fact]
        public async Task FailedValidationSendsTheShopperToTheAttendant()
        {
            // The "@" comes before checkout, so the 40 kg weight is set before the first
            // validation.
            var output = await PhoneRun.RunMarked((server, printed) => Post(server + "/box/setweight?box=WAVE0001&kg=40"),
                Basket("7290000000017").Concat(new[] { "@", "tap checkoutButton", "wait 3500", "scan WAVE0001", "wait 3000", "screen",
                    "tap tryAgainButton", "wait 3000", "scan WAVE0001", "wait 3000", "screen", "back", "wait 2000", "screen" }).ToArray());

            var screens = Screens(output);
            Assert.Contains("== EwpsView", screens[1]);
            Assert.Contains("#reasonTitleTextView \"Over weight\"", screens[1]);
            Assert.Contains("#reasonDescriptionTextView \"The cart weighs more than expected.\"", screens[1]);
            Assert.Contains("#tryAgainButton \"Try again\"", screens[1]);
            Assert.Contains("#backToOrderButton \"Back to order\"", screens[1]);
            Assert.Contains("#titleCurrencyView \"€1.20\"", screens[1]);
            Assert.Contains("== EwpsView", screens[2]);
            // One validation from the first wave scan, one from "try again".
            Assert.Equal(2, Regex.Matches(output, "Service called - .*OrderValidateServiceAgent").Count);
            Assert.Contains("== MainActivity", screens[3]);
            Assert.Contains("#titleCurrencyView \"€1.20\"", screens[3]);
        }

        // The cart weighs a cola less than the order: the cola is guessed as scanned but not taken; removing it
        // takes it off the order
        [Fact]
        public async Task FailedValidationGuessesTheItemAndRemovesIt()
        {
            var output = await PhoneRun.RunMarked((server, printed) => Post(server + "/box/setweight?box=WAVE0001&kg=13.53"),
                Basket("7290000000017", "7290000000024").Concat(new[] { "@", "tap checkoutButton", "wait 3500", "scan WAVE0001", "wait 3000", "screen",
                    "tap addRemoveButton", "wait 3000", "screen" }).ToArray());

            var screens = Screens(output);
            Assert.Contains("== EwpsAndGuessView", screens[1]);
            Assert.Contains("#tvItemName \"Cola 1.5 l\"", screens[1]);
            Assert.Contains("#itemQuantity \"Already scanned: 1\"", screens[1]);
            Assert.Contains("Service called - MivaLin.ServiceAgent.RemoveMultipleItemsServiceAgent", output);
            Assert.DoesNotContain("Cola 1.5 l", screens[2]);
            // Only the milk remains.
            Assert.Contains("#titleCurrencyView \"€1.20\"", screens[2]);
        }

        // An age-restricted item waits for the attendant (the cashier refuses the order
        // until then: 206); the attendant overrides the validation, the push moves the phone on to the payment at the
        // till, where the cashier takes it
        [Fact]
        public async Task InterventionWaitsForTheAttendantsOverride()
        {
            var paid = new List<string>();
            int mark = 0;
            var output = await PhoneRun.RunMarked(async (server, printed) =>
                {
                    // The first and third marks pay; the second signs in and overrides. So paid[0]
                    // is the refused attempt and paid[1] is the accepted one.
                    if (++mark != 2) { paid.Add(await Post(server + "/pos/pay?orderId=" + OrderId(printed))); return; }
                    var login = JObject.Parse(await Post(server + "/security/login", "{\"user\":\"admin\",\"password\":\"1234\"}"));
                    await Post(server + "/services/v4/order/overrideValidation", "{\"orderId\":" + OrderId(printed) + ",\"reason\":{\"id\":2,\"value\":\"Items recounted\"}}", (string)login["token"]);
                },
                AtTheExit("7290000000079").Concat(new[] { "screen", "@", "wait 3000", "@", "wait 3000", "screen", "@", "wait 3000", "screen" }).ToArray());

            var screens = Screens(output);
            Assert.Contains("== UnApprovedInterventionView", screens[0]);
            Assert.Contains("\"code\":206", paid[0]);
            // [1] is the first mark's screen and [2] the second's.
            Assert.Contains("== UnApprovedInterventionView", screens[2]);   // the refused payment left the shopper waiting
            Assert.Contains("== PosPaymentView", screens[3]);
            Assert.Contains("#totalVatIncludedTextView \"€9.90\"", screens[3]);
            Assert.Contains("\"status\":\"Paid\"", paid[1]);
            Assert.Contains("== RateYourExperienceView", screens[5]);
        }

        // Split bill: the cola goes to the second payment; the cashier takes the first (the milk), then the rest
        // is posted to the till
        [Fact]
        public async Task SplitBillPaysInTwoParts()
        {
            var output = await PhoneRun.RunMarked((server, printed) => Post(server + "/pos/pay?orderId=" + OrderId(printed)),
                Basket("7290000000017", "7290000000024").Concat(new[] { "tap checkoutButton", "wait 3500", "tap splitBillButton", "scan WAVE0001", "wait 3500", "screen",
                    "tap secondOrderButton#2", "tap doneButton", "wait 3000", "@", "wait 3000", "screen" }).ToArray());

            var screens = Screens(output);
            Assert.Contains("== SplitBillView", screens[0]);
            Assert.Contains("#itemDescriptionTextView \"Cola 1.5 l\"", screens[0]);
            // Before the split, the view shows the whole order: 1.20 + 2.05.
            Assert.Contains("#totalVatIncludedTextView \"€3.25\"", screens[0]);
            Assert.Contains("== PosPaymentView", screens[1]);
            Assert.Contains("#totalVatIncludedTextView \"€1.20\"", screens[1]);   // the first part: the milk
            Assert.Contains("== PosPaymentView", screens[2]);
            Assert.Contains("#totalVatIncludedTextView \"€2.05\"", screens[2]);
            // One post for each part.
            Assert.Equal(2, Regex.Matches(output, "Service called - .*PostOrderServiceAgent").Count);
        }
    }
}
