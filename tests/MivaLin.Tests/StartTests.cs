using System.Threading.Tasks;
using Xunit;

namespace MivaLin.Tests
{
    /// <summary>The start: Application → setup → splash → sign-in to the server → the first screen sign-in routes to.</summary>
    public class StartTests
    {
        [Fact]
        public async Task NewDeviceSignsInAndIsAskedToScanACart()
        {
            // "screen" prints the screen after the back press, so LastScreen shows where back left
            // the app.
            var output = await PhoneRun.Run("back", "screen");

            Assert.Contains("Application Created", output);
            Assert.Contains("SplashScreenViewModel - ViewModelLifecycle - OnViewCreate", output);
            Assert.Contains("Sign in ended", output);
            // Sign-in on a new device routes to cart scanning, because the device has no order
            // yet.
            Assert.Contains("== ScanCartActivity", PhoneRun.LastScreen(output));
            Assert.Contains("#scanCartTextView", PhoneRun.LastScreen(output));
            Assert.Contains("== toast \"Press back again to exit\"", output);   // the back key on the first screen
        }
    }
}
