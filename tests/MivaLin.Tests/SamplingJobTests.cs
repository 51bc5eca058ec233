/*
 * Drives the phone host through sampling flows by joining shared command groups and per-test
 * commands into one script for PhoneRun, then checking the snapshots printed for each "screen"
 * command and the final screen. Each test gets a fresh in-process server and fresh app data,
 * because RunWith starts both anew on every call. So counts such as "Samples: 3" before any sample
 * is added come from what the server holds at its start. Screen numbering follows the order of
 * "screen" commands across all joined groups, including one inside ScanMilkAndOpenIt, so adding or
 * removing a "screen" shifts every later index.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace MivaLin.Tests
{
    /// <summary>Sampling: the sampler signs in from the menu, picks the store, chooses how to weigh
    /// (by hand, Bluetooth scale, Wi-Fi scale), scans an item, sees its samples and the recent ones, adds and deletes samples,
    /// weighs a scanned cart on a wave box.</summary>
    public class SamplingJobTests
    {
        // The menu's admin login is revealed by quick taps at its bottom; the sampler's PIN opens sampling.
        static readonly string[] SignInAsSampler = Enumerable.Repeat("tap bottomLinearLayout", 10)
            .Concat(new[] { "tap adminLoginButton", "type passwordEditText 3456", "tap dialogOkButton", "wait 1000" }).ToArray();

        /// <summary>
        /// The opening wait lets the scan view come up before the scan. Its own "screen" makes the
        /// scanned-item view a snapshot in every test that uses this group.
        /// </summary>
        static readonly string[] ScanMilkAndOpenIt = { "wait 3500", "scan 7290000000017", "wait 1500", "screen", "tap scannedItemView", "wait 2000" };

        /// <summary>
        /// Parts are flattened in the order given. A null settings array means no extra phone
        /// environment, since RunSessions substitutes an empty array.
        /// </summary>
        static Task<string> Run(string[] settings, params string[][] parts) => PhoneRun.RunWith(settings, parts.SelectMany(p => p).ToArray());

        /// <summary>The screen printed for the n-th "screen" command (from 1).</summary>
        static string Screen(string output, int n)
        {
            // Block 0 is the output before the first "screen" command, so blocks[n] starts with
            // the n-th one. For example, two "screen" commands give three blocks, and
            // Screen(output, 2) is blocks[2]. An n beyond the count throws.
            var blocks = output.Split("\n> screen\n");
            var block = blocks[n];
            // A block runs on through every later command's output. Cutting at the next echoed
            // "\n> " keeps only the screen printed for this command.
            var end = block.IndexOf("\n> ", StringComparison.Ordinal);
            return end < 0 ? block : block.Substring(0, end);
        }

        [Fact]
        public async Task SamplerPicksTheStoreAndIsOfferedTheWaysToWeigh()
        {
            // The only "screen" here is the store list. The options view reached by tapping a
            // store is read with LastScreen instead.
            var output = await Run(null, SignInAsSampler, new[] { "screen", "tap storeNameTextView#2", "wait 1000" });

            var stores = Screen(output, 1);
            Assert.Contains("== SamplingStoreSelectionView", stores);
            Assert.Contains("#storeNameTextView \"MivaLin Central\"", stores);
            Assert.Contains("#storeNameTextView \"MivaLin North\"", stores);
            var options = PhoneRun.LastScreen(output);
            Assert.Contains("== SamplingOptionsView", options);
            Assert.Contains("\"Sampling / MivaLin North\"", options);
            Assert.Contains("#sampleOptionTitle \"Enter weight manually\"", options);
            Assert.Contains("#sampleOptionTitle \"Weigh on a scale\"", options);
        }

        [Fact]
        public async Task SamplerScansAnItemAddsASampleByHandSeesItInTheRecentOnesAndDeletesIt()
        {
            // Snapshots in order: 1 is the scanned milk from ScanMilkAndOpenIt, 2 is after adding
            // 1.05 by hand, and 3 is back on the scan view with the recent list. The deletion
            // result is read with LastScreen.
            var output = await Run(null, SignInAsSampler, new[] { "tap storeNameTextView#1", "wait 1000", "tap mainSamplingOptionRelativeLayout#1" },
                ScanMilkAndOpenIt,
                new[] { "tap doneButton", "type addSampleEditText 1.05", "tap addSampleButton", "wait 1000", "screen", "back", "wait 1500", "screen",
                        "tap itemDecriptionTextView#2", "wait 1500", "tap menuLayout", "tap titleTextView#2", "tap checkBox#1", "tap deleteButton", "wait 1000" });

            var scanned = Screen(output, 1);
            Assert.Contains("== SamplingScanItemView", scanned);
            Assert.Contains("#itemDecriptionTextView \"Milk 1 l\"", scanned);
            Assert.Contains("#samplesTextView \"Samples: 3\"", scanned);
            Assert.Contains("#weightTextView \"Avg. weight: 1.030 kg\"", scanned);
            Assert.Contains("#reacentSamples \"Recent samples\" [invisible]", scanned);
            var added = Screen(output, 2);
            Assert.Contains("== SamplingItemSamplesView", added);
            Assert.Contains("#samplesTextView \"Samples: 4\"", added);
            // Worked number: three samples averaging 1.030 plus 1.050 gives (3 × 1.030 + 1.050) /
            // 4 = 4.14 / 4 = 1.035.
            Assert.Contains("#weightTextView \"Average (kg): 1.035\"", added);
            Assert.Contains("#sampleTextView \"1.050 kg\"", added);
            var recent = Screen(output, 3);
            Assert.Contains("== SamplingScanItemView", recent);
            Assert.DoesNotContain("#reacentSamples [invisible]", recent);
            Assert.Contains("#samplingItemsRecyclerView", recent);
            // Split length minus one counts occurrences, so the value must appear exactly twice on
            // this screen.
            Assert.Equal(2, recent.Split("#samplesTextView \"Samples: 4\"").Length - 1);
            Assert.Equal(2, recent.Split("#weightTextView \"Avg. weight: 1.035 kg\"").Length - 1);   // the scanned item and its recent row
            var deleted = PhoneRun.LastScreen(output);
            Assert.Contains("== SamplingItemSamplesView", deleted);
            Assert.Contains("#samplesTextView \"Samples: 3\"", deleted);
            // Deleting the added 1.050 sample must restore both the count and the average to their
            // values before the add.
            Assert.Contains("#weightTextView \"Average (kg): 1.030\"", deleted);
            Assert.DoesNotContain("1.050 kg", deleted);
        }

        /// <summary>A cart scanned in sampling shows its tare; it opens the wave screen, where the box it is
        /// weighed on (by its barcode; an unknown box is answered as not found, one that reads no weight leaves Done off) reads the new weight, saved at the server as the cart's (scanned again).</summary>
        [Fact]
        public async Task SamplerWeighsAScannedCartOnAWaveBoxAndSavesItsWeight()
        {
            var output = await PhoneRun.Run(async url =>
            {
                // Only WAVE0001 gets a weight before the phone starts. The script also scans
                // WAVE9999, expected to answer "Item not found", and WAVE0002, for which no weight
                // is set here.
                using (var http = new System.Net.Http.HttpClient()) await http.PostAsync(url + "/box/setweight?box=WAVE0001&kg=14.8", null);
            }, new[] { SignInAsSampler, new[] { "tap storeNameTextView#1", "wait 1000", "tap mainSamplingOptionRelativeLayout#1", "wait 3500",
                "scan CART0001", "wait 2000", "screen", "tap scannedItemView", "wait 2000", "scan WAVE9999", "wait 1500", "screen", "tap dialogOkButton",
                "scan WAVE0002", "wait 2000", "tap dialogOkButton", "tap doneButton", "wait 2000", "screen", "scan WAVE0001", "wait 2000", "screen",
                "tap doneButton", "wait 2000", "scan CART0001", "wait 2000" } }.SelectMany(p => p).ToArray());

            // Snapshots in order: 1 is the scanned cart, 2 is the dialog after WAVE9999, 3 is the
            // wave view after WAVE0002 and a tap on Done, and 4 is the wave view after WAVE0001.
            var cart = Screen(output, 1);
            Assert.Contains("== SamplingScanItemView", cart);
            Assert.Contains("#weightTextView \"Weight: 12.500 kg\"", cart);
            Assert.Contains("#titleTextView \"Item not found\"", Screen(output, 2));
            var noWeight = Screen(output, 3);   // Done stays off while the box read no weight
            Assert.Contains("== SamplingScanWaveCartView", noWeight);
            Assert.Contains("#newWeightLayout [gone]", noWeight);
            // The text SaveCartServiceAgent must not appear in any output before WAVE0001 is
            // scanned, so tapping Done while WAVE0002 was on the wave view must not have produced
            // it.
            Assert.DoesNotContain("SaveCartServiceAgent", output.Substring(0, output.IndexOf("\n> scan WAVE0001")));
            var wave = Screen(output, 4);
            Assert.Contains("== SamplingScanWaveCartView", wave);
            Assert.Contains("#currentWeightValueTextView \"12.500\"", wave);
            Assert.Contains("#newWeightValueTextView \"14.800\"", wave);
            var saved = PhoneRun.LastScreen(output);
            Assert.Contains("== SamplingScanItemView", saved);
            Assert.Contains("#weightTextView \"Weight: 14.800 kg\"", saved);
            // Only the output after the last cart scan is searched, so this checks that the final
            // scan produced GetCartServiceAgent. The output searched for "!!" includes the phone's
            // error stream, which PhoneRun appends.
            Assert.Contains("GetCartServiceAgent", output.Substring(output.LastIndexOf("\n> scan CART0001")));
            Assert.DoesNotContain("!!", output);
        }

        [Fact]
        public async Task SamplerPairsTheBluetoothScaleAndAddsTheWeightOnIt()
        {
            // Option #2 opens the scale chooser (snapshot 1), and the first row is picked. After
            // the scan (snapshot 2), snapshot 3 shows the scale disconnected before any weighing.
            // The sampler taps "Try again", and "weigh 1035" must then show as 1.035 kg (snapshot
            // 4).
            var output = await Run(null, SignInAsSampler, new[] { "tap storeNameTextView#1", "wait 1000", "tap mainSamplingOptionRelativeLayout#2", "wait 1000", "screen",
                    "tap itemRowConstraintLayout#1" },
                ScanMilkAndOpenIt,
                new[] { "screen", "tap addSampleButton", "wait 1500", "weigh 1035", "wait 1500", "screen", "tap addSampleButton", "wait 1500" });

            var chooser = Screen(output, 1);
            Assert.Contains("#titleTv \"Choose a scale\"", chooser);
            Assert.Contains("#tvDeviceName \"Stand-in scale 1\"", chooser);
            Assert.Contains("#tvDeviceName \"Stand-in scale 2\"", chooser);
            Assert.Contains("== SamplingScanItemView", Screen(output, 2));
            var disconnected = Screen(output, 3);
            Assert.Contains("#weightTextView \"Scale disconnected\"", disconnected);
            Assert.Contains("#addSampleButton \"Try again\"", disconnected);
            var weighed = Screen(output, 4);
            Assert.Contains("#weightTextView \"1.035 kg\"", weighed);
            Assert.Contains("#addSampleButton \"Add sample\"", weighed);
            var added = PhoneRun.LastScreen(output);
            Assert.Contains("#samplesTextView \"Samples: 4\"", added);
            Assert.Contains("#sampleTextView \"1.035 kg\"", added);
        }

        [Fact]
        public async Task SamplerConnectsTheWifiScaleAtTheAddressTypedAndAddsTheWeightOnIt()
        {
            // With MIVALIN_SCALE=wifi, option #2 opens an address entry instead of the chooser
            // (snapshot 1). The flow has no "Try again" step, so weighing follows the scan
            // directly and snapshot 3 holds the weight.
            var output = await Run(new[] { "MIVALIN_SCALE=wifi" }, SignInAsSampler,
                new[] { "tap storeNameTextView#1", "wait 1000", "tap mainSamplingOptionRelativeLayout#2", "wait 1000", "screen",
                        "type ipEditText rbc-scale.local:8000", "tap approveButton" },
                ScanMilkAndOpenIt,
                new[] { "weigh 1035", "wait 1500", "screen", "tap addSampleButton", "wait 1500" });

            var chooseIp = Screen(output, 1);
            Assert.Contains("#ipEditText", chooseIp);
            Assert.Contains("#approveButton", chooseIp);
            Assert.Contains("== SamplingScanItemView", Screen(output, 2));
            Assert.Contains("#weightTextView \"1.035 kg\"", Screen(output, 3));
            var added = PhoneRun.LastScreen(output);
            Assert.Contains("#samplesTextView \"Samples: 4\"", added);
            Assert.Contains("#sampleTextView \"1.035 kg\"", added);
        }
    }
}
