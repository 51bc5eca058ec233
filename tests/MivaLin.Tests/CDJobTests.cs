using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace MivaLin.Tests
{
    /// <summary>Jobs of group CD (bags, checkout and payment), each run from the program's start through the host.</summary>
    public class CDJobTests
    {
        // a new device: scan a cart (approving the EULA it asks for), then scan the given items
        static IEnumerable<string> Basket(params string[] barcodes)
        {
            var commands = new List<string> { "wait 3500", "scan CART0001", "tap buttonOn", "tap eulaCloseBtn", "wait 3500" };
            foreach (var barcode in barcodes) { commands.Add("scan " + barcode); commands.Add("wait 1500"); }
            return commands;
        }

        // the basket, then to checkout and the exit's wave box
        static IEnumerable<string> AtTheExit(params string[] barcodes) =>
            Basket(barcodes).Concat(new[] { "tap checkoutButton", "wait 3500", "scan WAVE0001", "wait 3000" });

        static string OrderId(string printed) => Regex.Matches(printed, "\"Transaction (\\d+)\"").Last().Groups[1].Value;

        static async Task Post(string url)
        {
            using (var http = new HttpClient()) (await http.PostAsync(url, null)).EnsureSuccessStatusCode();
        }

        // the screens printed by the "screen" commands (and "@" marks), in order
        static List<string> Screens(string output) =>
            Regex.Split(output, "\n> screen\n").Skip(1).Select(s => s.Split("\n> ")[0]).ToList();

        // J20, J21, J27, J30 (OrderPaid), J31: to checkout, exit wave barcode, validation, posted to the till, the cashier
        // takes the money, the push moves the phone on to rating, the rating is sent and the phone is ready for the next shopper
        [Fact]
        public async Task CheckoutPaidAtTheCashierThenRated()
        {
            var output = await PhoneRun.Run((server, printed) => Post(server + "/pos/pay?orderId=" + OrderId(printed)),
                Basket("7290000000017", "7290000000024").Concat(new[] { "tap checkoutButton", "wait 3500", "screen", "scan WAVE0001", "wait 3000", "screen",
                    "@", "wait 3000", "screen", "type rateRatingBar 4", "type rateEditText Quick and easy", "tap rateFinishButton", "wait 3000" }).ToArray());

            var screens = Screens(output);
            Assert.Contains("== GoToCheckoutView", screens[0]);
            Assert.Contains("#splitBillButton \"SPLIT BILL\"", screens[0]);
            Assert.Contains("== PosPaymentView", screens[1]);
            Assert.Contains("#totalVatIncludedTextView \"¤ 3.25\"", screens[1]);
            Assert.Single(Regex.Matches(output, "Service called - .*PostOrderServiceAgent"));
            Assert.Contains("== RateYourExperienceView", screens[3]);
            Assert.Contains("Service called - MivaLin.ServiceAgent.ShoppingExperienceServiceAgent", output);
            Assert.Contains("== ScanCartActivity", PhoneRun.LastScreen(output));
        }
    }
}
