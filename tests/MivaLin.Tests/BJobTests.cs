using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace MivaLin.Tests
{
    /// <summary>Group B: the shopper's carts, scanning and basket, each job driven from the program's own start.</summary>
    public class BJobTests
    {
        // A new device scans a trolley, approves the EULA the server asks for, and reaches the basket.
        static readonly string[] StartWithCart = { "wait 3500", "scan CART0001", "wait 1500", "tap buttonOn", "tap eulaCloseBtn", "wait 3500" };

        static string[] After(params string[] commands) => StartWithCart.Concat(commands).ToArray();

        [Fact]
        public async Task ScanningACartOpensTheOrderOnTheEmptyBasket()
        {
            var output = await PhoneRun.Run(After("screen"));

            Assert.Contains("Service called - MivaLin.ServiceAgent.ApproveEulaServiceAgent", output);
            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("== MainActivity", screen);
            Assert.Contains("#titleCurrencyView \"¤ 0.00\"", screen);
            Assert.Contains("#titleTextView \"Transaction ", screen);
        }

        [Fact]
        public async Task ScannedItemsAreListedAndPricedWithDepositLinkedChoiceMarkdownAndWeightLimit()
        {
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
            Assert.Contains("#tvItemName \"Cola 1.5 l\"", screen);
            Assert.Contains("#tvDepositCurrency \"¤ 0.25\"", screen);
            Assert.Contains("#tvItemName \"Wholemeal bread\"", screen);
            Assert.Contains("#tvItemName \"Apples, marked down 30%\"", screen);
            Assert.DoesNotContain("Watermelon", screen);
            Assert.Contains("#titleCurrencyView \"¤ 7.06\"", screen);             // 1.80 + 0.25 + 2.40 + 2.61
        }

        [Fact]
        public async Task PlusAndMinusOnARowChangeItsQuantity()
        {
            var output = await PhoneRun.Run(After(
                "scan 7290000000017", "wait 1500", "tap addButton", "wait 1500", "tap addButton", "wait 1500",
                "tap removeButton", "wait 1500", "screen"));

            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("#quantitySelector \"2\"", screen);
            Assert.Contains("#titleCurrencyView \"¤ 2.40\"", screen);
        }

        [Fact]
        public async Task ABarcodeTypedByHandIsAdded()
        {
            var output = await PhoneRun.Run(After(
                "tap ManualBarcodeButton", "wait 500", "type manualBarcodeEditText 7290000000031", "tap confirmButton", "wait 1500", "screen"));

            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("#tvItemName \"Yogurt\"", screen);
            Assert.Contains("#tvPromo \"3 for 2.00\"", screen);
            Assert.Contains("#titleCurrencyView \"¤ 0.90\"", screen);
        }

        [Fact]
        public async Task ABundleRowShowsItsItemsInAPopup()
        {
            var output = await PhoneRun.Run(After("scan 7290000000130", "wait 1500", "tap viewItemsButton", "wait 1000", "screen"));

            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("#bundledItemsQuantity \"2 items\"", screen);
            var popup = screen.Substring(screen.IndexOf("== dialog"));
            Assert.Contains("#itemDescription \"Bundle - Breakfast bundle\"", popup);
            Assert.Contains("#tvItemName \"Milk 1 l\"", popup);
            Assert.Contains("#tvItemName \"White bread\"", popup);
            Assert.Contains("#itemTotalPrice \"¤ 3.00\"", popup);
        }

        [Fact]
        public async Task AGiftCardIsSoldOnceItsActivationCodeIsScanned()
        {
            var output = await PhoneRun.Run(After("scan 7290000000093", "wait 2500", "screen", "scan 6001234567890", "wait 2000", "screen"));

            Assert.Contains("== GiftCardValidationView", output);
            Assert.Contains("#giftCardInstructionsTextView \"Scan the activation code on the back of the gift card\"", output);
            var screen = PhoneRun.LastScreen(output);
            Assert.Contains("== MainActivity", screen);
            Assert.Contains("#tvItemName \"Gift card 25\"", screen);
            Assert.Contains("#titleCurrencyView \"¤ 25.00\"", screen);
        }
    }
}
