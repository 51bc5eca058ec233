using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using com.mivalin.android.core.sdk;
using com.mivalin.android.core.sdk.Tools;
using com.mivalin.devices.api;
using Microsoft.AspNetCore.Builder;
using MivaLin.ServiceAgent;
using Shared;
using Shared.MivaLin.Contracts;
using Shared.MivaLin.Json;
using Shared.MivaLin.Model;
using Xunit;

// The app's IoC container (SmartResolver) and its HTTP client (SmartHttpClient) are process-wide: tests that set
// them up must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MivaLin.Tests
{
    /// <summary>
    /// The app's own sign-in, scan-cart and scan-item service agents against the server replacement (stubs/Server),
    /// started in this process on a free port; the app finds it through its server setting (MIVALIN_SERVER, read by
    /// ConfigurationFlag.ServerIp() into ApplicationAttributes.serverIp, from which CoreServiceUrlProvider builds the URLs).
    /// </summary>
    public class ServerTests : IAsyncLifetime
    {
        WebApplication server;
        string serverUrl;

        public async Task InitializeAsync()
        {
            server = MivaLin.Server.Program.Build(new[] { "--urls", "http://127.0.0.1:0" });
            await server.StartAsync();
            serverUrl = server.Urls.First();

            // the registrations the app makes at start (BaseSetup, CoreEarlySetup, SetupContract, SetupServiceAgent)
            Environment.SetEnvironmentVariable("MIVALIN_SERVER", serverUrl);
            SmartResolver.RegisterSingleton<IConfigurationFlag>(new ConfigurationFlag());
            SmartResolver.RegisterSingleton<IJsonSettings>(new SmartJsonSettings());
            SmartResolver.RegisterType<IAuthenticationManager>(() => new AndroidAuthenticationManager());
            SmartResolver.RegisterSingleton<IHttpMassegeHandlerProvider>(new AndroidHttpMassegeHandlerProvider());
            SmartResolver.RegisterSingleton<ITransactionLifecycleManager>(new TransactionLifecycleManager());
            SmartResolver.RegisterSingleton<IUserLifecycleManager>(new UserLifecycleManager());
            SmartResolver.RegisterSingleton<IApplicationLifecycleManager>(new ApplicationLifecycleManager(new UnmutableAttributes()));
            new SetupContract().Register();
            new SetupServiceAgent().Register();
        }

        public async Task DisposeAsync()
        {
            Environment.SetEnvironmentVariable("MIVALIN_SERVER", null);
            await server.StopAsync();
            await server.DisposeAsync();
        }

        [Fact]
        public async Task SignInScanCartAndTwoItemsGiveTheOrderTotal()
        {
            Assert.Equal(serverUrl, SmartResolver.GetInstance<IApplicationLifecycleManager>().GetServerIp());

            Device device = null;
            var signIn = SmartResolver.GetInstance<ISignInServiceAgent>();
            signIn.Initialize(new SignInData("2.3.0", "test-device-" + Guid.NewGuid().ToString("N"), DeviceType.Android, null), null, d => device = d);
            await signIn.Execute();
            Assert.NotNull(device);

            SmartOrder order = null;
            var scanCart = SmartResolver.GetInstance<IScanCartServiceAgent>();
            scanCart.Initialize(new SmartBarcode("CART0001", BarcodeType.Code128), ScanCartAction.Swap, (o, shopper) => order = o);
            await scanCart.Execute();
            Assert.NotNull(order);
            Assert.Single(order.carts);
            Assert.Empty(order.items);

            // one milk at 1.20, then two colas at 1.80 with a 0.25 bottle deposit each
            foreach (var (barcode, quantity) in new[] { ("7290000000017", 1), ("7290000000024", 2) })
            {
                var addItem = SmartResolver.GetInstance<IAddScannedItemServiceAgent>();
                addItem.Initialize(order.id, new SmartBarcode(barcode, BarcodeType.EAN13), new BarcodeEntryMethod(BarcodeEntryAction.SCANNED, BarcodeEntryReason.ORDER),
                                   quantity, null, (o, shopper) => order = o);
                await addItem.Execute();
            }

            Assert.Equal(2, order.items.Count);
            Assert.Equal(3, order.totalItems);
            Assert.Equal(5.30, order.totalPrice, 2);
        }
    }
}
