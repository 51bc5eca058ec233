using System.Linq;
using System.Threading.Tasks;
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
            Assert.Contains("\"hello Ada Admin\"", last.Replace("Hello", "hello"));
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
    }
}
