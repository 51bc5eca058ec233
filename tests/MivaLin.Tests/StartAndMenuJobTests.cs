/*
 * Each test drives the app with a script of phone commands ("wait", "scan", "tap", "touch",
 * "type", "battery", "jobs"), run through PhoneRun against the server, and checks the printed
 * output text: the service agents called, exception messages and screen dumps. Screen cuts out
 * what one command printed, and LastScreen gives the final screen. Tests that need other settings
 * copy seed.json to a temp file with one setting swapped in, pass it to the server as --data, and
 * delete it in finally. FirstCart is the usual opening: it ends on the basket after the shopper
 * approves the EULA.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace MivaLin.Tests
{
    /// <summary>The start (sign-in, EULA, update, settings) and the shopper's side menu.</summary>
    public class StartAndMenuJobTests
    {
        // a new device scans a cart: its shopper has not approved the EULA yet (410), so the app shows it
        static readonly string[] FirstCart = { "wait 3500", "scan CART0001", "wait 1000", "tap eulaCloseBtn", "wait 1500" };

        [Fact]
        public async Task NewShopperApprovesTheEulaAndGetsTheBasket()
        {
            var output = await PhoneRun.Run(FirstCart);

            // The first "> wait 1000" comes right after the cart scan and before the tap, so this
            // slice is the EULA dialog as it first shows.
            var eula = Screen(output, "> wait 1000");
            Assert.Contains("SmartException message - Terms of use", output);      // the server asked for the EULA (410)
            Assert.Contains("#eulaTitle \"Terms of use\"", eula);
            Assert.Contains("#eulaCloseBtn \"Approve\"", eula);
            Assert.Contains("#chkState [gone]", eula);                          // no language switch
            Assert.Contains("ApproveEulaServiceAgent", output);
            var basket = PhoneRun.LastScreen(output);
            Assert.Contains("== MainActivity", basket);
            Assert.DoesNotContain("#eulaTitle", basket);
        }

        [Fact]
        public async Task RestartedAppResumesTheDevicesActiveOrder()
        {
            // The three nulls leave the server arguments and the phone settings at their defaults.
            // The last script runs in a second session of the app, after FirstCart's session.
            var output = await PhoneRun.RunSessions(null, null, null, FirstCart, new[] { "wait 2000" });

            // Group 1 is the digits of the first match, which is the order the first session got.
            // The restart must report that same id.
            var order = System.Text.RegularExpressions.Regex.Match(output, "ActiveOrder id- (\\d+)").Groups[1].Value;
            // The last "Application Created" begins the last session, so these checks see only
            // what the relaunched app did.
            var restart = output.Substring(output.LastIndexOf("Application Created", StringComparison.Ordinal));
            Assert.Contains("OrderLookupServiceAgent", restart);
            Assert.Contains("new order id is " + order, restart);
            Assert.DoesNotContain("ScanCartActivity", restart);
            Assert.Contains("== MainActivity", PhoneRun.LastScreen(output));
            Assert.Contains("\"Transaction " + order + "\"", PhoneRun.LastScreen(output));
        }

        [Fact]
        public async Task OutOfDateAppIsAskedToUpdate()
        {
            // A Guid in "N" format (32 hex digits, no hyphens) gives each test its own seed file,
            // so tests running in parallel never share one.
            var seed = Path.Combine(Path.GetTempPath(), "mivalin-seed-" + Guid.NewGuid().ToString("N") + ".json");
            // Replace only matches this exact text. If seed.json spaced the setting differently,
            // the copy would be unchanged and the assertions below would fail.
            File.WriteAllText(seed, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")).Replace("\"minAppVersion\": \"1.0\"", "\"minAppVersion\": \"99.0\""));
            try
            {
                // Build reads the --data value as its seed file, so this server starts from the
                // edited copy.
                var output = await PhoneRun.RunSessions(new[] { "--data", seed }, null, null, new[] { "wait 2000" });

                var screen = PhoneRun.LastScreen(output);
                Assert.Contains("SmartException message - Update needed", output);   // the server answered 403
                Assert.Contains("== SplashScreenView", screen);
                Assert.Contains("\"Update needed\"", screen);
                Assert.Contains("\"This version of the app is out of date. Please update it to go on.\"", screen);
                // After the 403 the app stops at the splash and never fetches its configuration.
                Assert.DoesNotContain("MobileConfigurationServiceAgent", output);
            }
            finally
            {
                File.Delete(seed);
            }
        }

        [Fact]
        public async Task NightlyUpdateJobAsksTheInstallerForTheConfiguredApk()
        {
            var seed = Path.Combine(Path.GetTempPath(), "mivalin-seed-" + Guid.NewGuid().ToString("N") + ".json");
            // The new settings go in after the "maxCartNum": 3, text. That text already ends with
            // a comma, so the JSON stays valid.
            File.WriteAllText(seed, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")).Replace("\"maxCartNum\": 3,",
                "\"maxCartNum\": 3, \"shouldUpdateHhdVersion\": true, \"apkInstallationPath\": \"http://127.0.0.1/apk/mivalin-2.4.0.apk\","));
            // the phone's time zone puts it in the job's hour (2:30 to 3:31): at 3:mm in the first half of an hour, else at 2:mm
            var utc = DateTime.UtcNow;
            // The target local hour is 3 in an hour's first half and 2 otherwise, and the offset
            // is that hour minus the UTC hour, mod 24. The +48 keeps the sum positive. Example: at
            // 14:10 UTC, (3 − 14 + 48) % 24 = 13, and 14:10 + 13 h is 3:10.
            var offset = ((utc.Minute < 30 ? 3 : 2) - utc.Hour + 48) % 24;
            // Offsets above 14 are folded to negatives, so they stay within the Etc zones' range.
            // Example: at 10:50 UTC, (2 − 10 + 48) % 24 = 16 becomes −8, and 10:50 − 8 h is 2:50.
            if (offset > 14) offset -= 24;
            // Etc/GMT zone names carry the inverted sign: Etc/GMT-13 is UTC+13, so a positive
            // offset gets "-".
            var zone = "TZ=Etc/GMT" + (offset > 0 ? "-" : "+") + Math.Abs(offset);
            try
            {
                var output = await PhoneRun.RunSessions(new[] { "--data", seed }, new[] { zone }, null, new[] { "wait 2000", "jobs", "wait 1500" });

                // Only the output from the jobs command on is checked, so the job's own agent call
                // is not confused with the one made at start-up.
                var job = output.Substring(output.IndexOf("\n> jobs\n", StringComparison.Ordinal));
                Assert.Contains("[jobs] started com.mivalin.android.core.AppUpdateJobService", job);
                Assert.Contains("MobileConfigurationServiceAgent", job);
                Assert.Contains("[device] install requested: http://127.0.0.1/apk/mivalin-2.4.0.apk", job);
            }
            finally
            {
                File.Delete(seed);
            }
        }

        [Fact]
        public async Task ProxySetInTheHiddenSettingsCarriesTheNextSignIn()
        {
            // the store's network is down at the start: the splash stays, and 9 quick touches on its image open the hidden settings
            var output = await PhoneRun.Run(async url => { using (var http = new System.Net.Http.HttpClient()) await http.PostAsync(url + "/net/down?seconds=30", null); },
                "wait 1000", "tap dialogCnacelButton", "touch splashImageView 9",
                "type proxyEditText 127.0.0.1:9", "tap saveButton", "wait 1500");

            Assert.Contains("== SplashScreenView", Screen(output, "> tap dialogCnacelButton"));
            var settings = Screen(output, "> touch splashImageView 9");
            Assert.Contains("== SettingsActivity", settings);
            Assert.Contains("#selectedItemTextView \"Production\"", settings);
            Assert.Contains("#serverIpEditText \"http://127.0.0.1:", settings);
            // The checks start at the save, so the sign-in found here is the one made through the
            // new proxy.
            var signIn = output.Substring(output.IndexOf("> tap saveButton", StringComparison.Ordinal));
            Assert.Contains("SignInServiceAgent", signIn);
            // Nothing listens on port 9 of the loopback here, so the proxied sign-in fails and the
            // splash offers a retry.
            Assert.Contains("Connection refused (127.0.0.1:9)", signIn);
            Assert.Contains("== SplashScreenView", PhoneRun.LastScreen(output));
            Assert.Contains("#dialogOkButton \"Try again\"", PhoneRun.LastScreen(output));
        }

        [Fact]
        public async Task ResetOrderReleasesItAndStartsOverAtScanCart()
        {
            var output = await PhoneRun.Run(Then(FirstCart, "tap titleTextView#4", "tap dialogOkButton", "wait 2000"));

            var menu = Screen(output, "> tap titleTextView#4");
            // The "Reset order" item is checked on the basket that FirstCart's last wait printed,
            // before the menu is used.
            Assert.Contains("#titleTextView \"Reset order\"", Screen(output, "> wait 1500"));
            Assert.Contains("\"Start a new order?\"", menu);
            Assert.Contains("ReleaseOrderServiceAgent", output);
            // From the release on, the app signs in again and holds no order.
            var restart = output.Substring(output.IndexOf("ReleaseOrderServiceAgent", StringComparison.Ordinal));
            Assert.Contains("SignInServiceAgent", restart);
            Assert.Contains("new order id is None", restart);
            Assert.Contains("== ScanCartActivity", PhoneRun.LastScreen(output));
        }

        [Fact]
        public async Task SecondLanguageAndCurrencyChosenInTheMenuShowOnTheBasket()
        {
            // the dropdowns' options open over the screen: the second of each is Español, then $ - US Dollar
            var output = await PhoneRun.Run(Then(FirstCart, "tap selectedItemTextView#1", "tap TextView#2", "wait 1000",
                "tap selectedItemTextView#2", "tap TextView#2", "wait 1000", "scan 7290000000017", "wait 1000", "tap titleTextView#8"));

            Assert.Contains("#titleTextView \"Currency\"", Screen(output, "> wait 1500"));
            var basket = PhoneRun.LastScreen(output);
            Assert.Contains("== MainActivity", basket);
            Assert.Contains("#selectedItemTextView \"Español\"", basket);
            Assert.Contains("#titleTextView \"Artículos\"", basket);
            Assert.Contains("#titleTextView \"Moneda\"", basket);
            Assert.Contains("#itemPrice \"$1.20\"", basket);
            Assert.Contains("#titleCurrencyView \"$1.20\"", basket);
            Assert.Contains("#eulaTitle \"Condiciones de uso\"", basket);   // the menu's terms, in Spanish
            Assert.Contains("#eulaCloseBtn \"Cerrar\"", basket);
        }

        [Fact]
        public async Task TermsAndConditionsFromTheMenuOnlyNeedClosing()
        {
            // No cart is scanned, so the terms are opened from the scan-cart screen's menu.
            var output = await PhoneRun.Run("wait 2000", "tap titleTextView#5", "tap eulaCloseBtn");

            var eula = Screen(output, "> tap titleTextView#5");
            Assert.Contains("#titleTextView \"Terms & conditions\"", eula);
            Assert.Contains("#eulaTitle \"Terms of use\"", eula);
            Assert.Contains("#eulaCloseBtn \"Close\"", eula);
            Assert.Contains("#chkState [gone]", eula);
            // "EulaServiceAgent" is also a substring of "ApproveEulaServiceAgent", so this one
            // check rules out both fetching and approving the EULA.
            Assert.DoesNotContain("EulaServiceAgent", output);
            var closed = PhoneRun.LastScreen(output);
            Assert.Contains("== ScanCartActivity", closed);
            Assert.DoesNotContain("#eulaTitle", closed);
        }

        [Fact]
        public async Task HandsFreeModeSwitchedInTheMenuHoldsOnTheNextScreen()
        {
            // Hands-free mode is switched on before the cart is scanned, and it must still show as
            // checked on the basket.
            var output = await PhoneRun.Run(Then(new[] { "wait 2000", "tap toggleButton" }, FirstCart));

            Assert.Contains("#titleTextView \"Hands-free mode\"", Screen(output, "> tap toggleButton"));
            Assert.Contains("#toggleButton \"On\" [checked]", Screen(output, "> tap toggleButton"));
            var basket = PhoneRun.LastScreen(output);
            Assert.Contains("== MainActivity", basket);
            Assert.Contains("#toggleButton \"On\" [checked]", basket);
        }

        [Fact]
        public async Task ManagerApprovalCodeIsCheckedWithTheServer()
        {
            // an admin (PIN 1234) issues the manager-approval code his QR carries
            Func<string, Task> admin = async url =>
            {
                using (var http = new System.Net.Http.HttpClient { BaseAddress = new Uri(url) })
                {
                    var login = await http.PostAsync("/security/login", new System.Net.Http.StringContent("{\"user\":\"admin\",\"password\":\"1234\"}", System.Text.Encoding.UTF8, "application/json"));
                    // The login reply's "token" field becomes the Bearer token, which the approve
                    // call needs as an operator.
                    var token = (string)Newtonsoft.Json.Linq.JObject.Parse(await login.Content.ReadAsStringAsync())["token"];
                    http.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
                    (await http.PostAsync("/services/v4/managerapproval/approve", new System.Net.Http.StringContent("{}", System.Text.Encoding.UTF8, "application/json"))).EnsureSuccessStatusCode();
                }
            };
            // The admin delegate gets the server's URL, like the setup delegate in the proxy test,
            // and issues the code before the scan.
            var output = await PhoneRun.Run(admin, "wait 3500", "scan 11200001112", "wait 1000");

            var scanned = output.Substring(output.IndexOf("> scan 11200001112", StringComparison.Ordinal));
            Assert.Contains("ManagerApprovalCheckServiceAgent", scanned);
            Assert.DoesNotContain("FINISH With Errors", scanned);
            // The scanned code is handled as a manager-approval code, not as a cart.
            Assert.DoesNotContain("ScanCartServiceAgent", scanned);
            Assert.DoesNotContain("== dialog", PhoneRun.LastScreen(output));
            Assert.Contains("== ScanCartActivity", PhoneRun.LastScreen(output));
        }

        [Fact]
        public async Task PhoneOffTheStoreWifiIsOfferedToJoinIt()
        {
            // ANDROID_NETWORK=mobile puts the phone off Wi-Fi, so the store Wi-Fi offer shows on
            // the basket, and "tap dialogCnacelButton" dismisses it.
            var output = await PhoneRun.RunSessions(null, new[] { "ANDROID_NETWORK=mobile" }, null, Then(FirstCart, "tap dialogCnacelButton"));

            var offer = Screen(output, "> wait 1500");
            Assert.Contains("== MainActivity", offer);
            Assert.Contains("\"Store Wi-Fi available\"", offer);
            Assert.Contains("\"Join the store Wi-Fi network MivaLin-Guest for a faster connection.\"", offer);
            var after = PhoneRun.LastScreen(output);
            Assert.Contains("== MainActivity", after);
            Assert.DoesNotContain("Store Wi-Fi available", after);
        }

        [Fact]
        public async Task LogsPastTheConfiguredSizeReachTheStorage()
        {
            var seed = Path.Combine(Path.GetTempPath(), "mivalin-seed-" + Guid.NewGuid().ToString("N") + ".json");
            // A low maxLogSize makes the app upload logs within a short session.
            File.WriteAllText(seed, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")).Replace("\"maxCartNum\": 3,", "\"maxCartNum\": 3, \"maxLogSize\": 3000,"));
            Newtonsoft.Json.Linq.JToken stored = null;
            string firstLog = null;
            try
            {
                // at the end, what the storage (the server replacement by default) holds in the retailer's logs bucket
                var output = await PhoneRun.RunMarked(new[] { "--data", seed }, async (server, printed) =>
                {
                    using (var http = new System.Net.Http.HttpClient())
                    {
                        // The bucket list route returns "items", each with a name and a size given
                        // as strings.
                        stored = Newtonsoft.Json.Linq.JObject.Parse(await http.GetStringAsync(server + "/storage/v1/b/mivalin-hhd-logs/o"))["items"];
                        if (stored.HasValues)
                            firstLog = await http.GetStringAsync(server + "/storage/v1/b/mivalin-hhd-logs/o/" + Uri.EscapeDataString((string)stored[0]["name"]) + "?alt=media");
                    }
                }, Then(FirstCart, "@"));

                Assert.Contains("GetGoogleCloudTokenServiceAgent", output);
                Assert.Contains("UploadFileServiceAgent", output);
                Assert.DoesNotContain("UploadFileServiceAgent - FINISH With Errors", output);   // one upload at a time: none goes out without the logs
                Assert.NotEmpty(stored);
                // Object names look like logs/yyyy/MM/dd/…, then " - ", a number and ".txt".
                Assert.Matches("^logs/\\d{4}/\\d\\d/\\d\\d/.* - \\d+\\.txt$", (string)stored[0]["name"]);
                // The size is the UTF-8 byte count of the stored body, so the upload was at least
                // as large as maxLogSize.
                Assert.True(int.Parse((string)stored[0]["size"]) >= 3000);
                // The upload route stores the raw request body. An upload sent as a JSON string
                // would start with a quote.
                Assert.DoesNotMatch("^\"", firstLog);   // the log's own lines, not one JSON string
                Assert.Contains("\n", firstLog);
            }
            finally
            {
                File.Delete(seed);
            }
        }

        [Fact]
        public async Task LowBatteryAsksForARebootUnlessCharging()
        {
            var output = await PhoneRun.Run("wait 2000", "battery 5 charging", "battery 5");

            // While charging, even 5% battery asks for no reboot. The same level without charging
            // does.
            Assert.DoesNotContain("[device] reboot", Screen(output, "> battery 5 charging"));
            Assert.Contains("[device] reboot requested", Screen(output, "> battery 5"));
        }

        static string[] Then(string[] first, params string[] more)
        {
            // Then joins two scripts into one array, keeping the first script's commands ahead of
            // the extra ones.
            var all = new string[first.Length + more.Length];
            first.CopyTo(all, 0);
            more.CopyTo(all, first.Length);
            return all;
        }

        /// <summary>The screen printed after the given command line.</summary>
        static string Screen(string output, string command)
        {
            // The command must sit on a line of its own. The first such line is used, so a command
            // repeated in a script finds its first run.
            var at = output.IndexOf("\n" + command + "\n", StringComparison.Ordinal);
            // A missing command fails the test here, with its text in the message.
            Assert.True(at >= 0, "no command " + command);
            var next = output.IndexOf("\n> ", at + 1, StringComparison.Ordinal);
            // The slice runs from that line up to the next line starting with "> ", or to the end
            // of the output. Example: "\n> wait 1000\n== X\n> tap y" gives "\n> wait 1000\n== X".
            return next < 0 ? output.Substring(at) : output.Substring(at, next - at);
        }
    }
}
