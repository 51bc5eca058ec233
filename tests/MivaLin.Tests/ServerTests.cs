using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using com.mivalin.android.core.sdk;
using com.mivalin.android.core.sdk.Tools;
using com.mivalin.devices.api;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using RabbitMQ.Client;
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
    /// The app's own service agents (sign-in, configuration, scan cart, scan item, validation, push to the POS) and
    /// its RabbitMQ consumer against the server replacement (stubs/Server) and the RabbitMQ server of this machine,
    /// started in this process on a free port; the app finds it through its server setting (MIVALIN_SERVER, read by
    /// ConfigurationFlag.ServerIp() into ApplicationAttributes.serverIp, from which CoreServiceUrlProvider builds the URLs).
    /// </summary>
    public class ServerTests : IAsyncLifetime
    {
        WebApplication server;
        string serverUrl;

        public async Task InitializeAsync()
        {
            // Port 0 gives a free port, which server.Urls reports after StartAsync.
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
            // Clearing it keeps this server's address from reaching later tests once the server is
            // stopped.
            Environment.SetEnvironmentVariable("MIVALIN_SERVER", null);
            await server.StopAsync();
            await server.DisposeAsync();
        }

        [Fact]
        public async Task SignInScanCartAndTwoItemsGiveTheOrderTotal()
        {
            Assert.Equal(serverUrl, SmartResolver.GetInstance<IApplicationLifecycleManager>().GetServerIp());

            // A fresh uuid makes each run sign in as a new device. The paid-order test also uses
            // it as the device's queue name.
            await SignIn("test-device-" + Guid.NewGuid().ToString("N"));
            SmartOrder order = await ScanCart("CART0001");
            Assert.Single(order.carts);
            Assert.Empty(order.items);

            // one milk at 1.20, then two colas at 1.80 with a 0.25 bottle deposit each
            order = await ScanItem(order, "7290000000017", 1);
            order = await ScanItem(order, "7290000000024", 2);

            Assert.Equal(2, order.items.Count);
            Assert.Equal(3, order.totalItems);
            // 1.20 + 2 × (1.80 + 0.25) = 1.20 + 4.10 = 5.30.
            Assert.Equal(5.30, order.totalPrice, 2);
        }

        /// <summary>Paid at the POS: the device's queue on the local RabbitMQ gets the OrderPaid message the app's
        /// SmartRabbitPubSub hands to its paid-order handler.</summary>
        [Fact]
        public async Task PaidOrderIsPushedToTheDevice()
        {
            var uuid = "test-device-" + Guid.NewGuid().ToString("N");
            await SignIn(uuid);
            SmartAppConfiguration configuration = null;
            var mobileConfiguration = SmartResolver.GetInstance<IMobileConfigurationServiceAgent>();
            // The callback stores the configuration. Its pubSubConfiguration tells QueueDeclared
            // which broker to ask.
            mobileConfiguration.initialize(c => configuration = c);
            await mobileConfiguration.Execute();
            SmartResolver.GetInstance<IApplicationLifecycleManager>().SetAppConfiguration(configuration);

            var paid = new TaskCompletionSource<byte[]>();
            // Both the handler and the pub/sub are registered before connect is called.
            SmartResolver.RegisterSingleton<IOrderPaidPubSubHandler>(new PaidHandler(paid));
            SmartResolver.RegisterSingleton<ISmartRabbitPubSub>(new SmartRabbitPubSub());
            PubSubConnector.Instance.connect(uuid);
            // The test pays only once the queue stands, so the OrderPaid message has a queue to go
            // to.
            await QueueDeclared(configuration.pubSubConfiguration, uuid);

            SmartOrder order = await ScanCart("CART0002");
            // Three at "3 for 2.00" make 2.00, the total the paid message must carry.
            order = await ScanItem(order, "7290000000031", 3);   // three yogurts "3 for 2.00"
            var validate = SmartResolver.GetInstance<IOrderValidateServiceAgent>();
            // The order must be Validated before it is posted to the POS and paid there.
            validate.Initialize(order.id, "WAVE0002", 1, false, (o, shopper) => order = o);
            await validate.Execute();
            Assert.Equal(OrderStatus.Validated, order.status);
            var post = new com.mivalin.payment.cashier.core.ServiceAgent.PostOrderServiceAgent();
            post.Initialize(order.id, order.items, (o, shopper) => order = o);
            await post.Execute();

            using (var cashier = new HttpClient())
                (await cashier.PostAsync(serverUrl + "/pos/pay?orderId=" + order.id, null)).EnsureSuccessStatusCode();

            // WaitAsync throws a TimeoutException if no message comes within 10 seconds.
            var body = await paid.Task.WaitAsync(TimeSpan.FromSeconds(10));
            var message = JsonConvert.DeserializeObject<PushOrderPubSubClientRequest>(Encoding.UTF8.GetString(body));
            Assert.Equal(order.id, message.orderId);
            Assert.Equal(OrderStatus.Paid, message.status);
            Assert.Equal(2.00, message.totalPrice, 2);
        }

        async Task SignIn(string uuid)
        {
            Device device = null;
            var signIn = SmartResolver.GetInstance<ISignInServiceAgent>();
            signIn.Initialize(new SignInData("2.3.0", uuid, DeviceType.Android, null), null, d => device = d);
            await signIn.Execute();
            Assert.NotNull(device);
        }

        async Task<SmartOrder> ScanCart(string barcode)
        {
            SmartOrder order = null;
            var scanCart = SmartResolver.GetInstance<IScanCartServiceAgent>();
            scanCart.Initialize(new SmartBarcode(barcode, BarcodeType.Code128), ScanCartAction.Swap, (o, shopper) => order = o);
            await scanCart.Execute();
            Assert.NotNull(order);
            return order;
        }

        async Task<SmartOrder> ScanItem(SmartOrder order, string barcode, int quantity)
        {
            var addItem = SmartResolver.GetInstance<IAddScannedItemServiceAgent>();
            addItem.Initialize(order.id, new SmartBarcode(barcode, BarcodeType.EAN13), new BarcodeEntryMethod(BarcodeEntryAction.SCANNED, BarcodeEntryReason.ORDER),
                               quantity, null, (o, shopper) => order = o);
            await addItem.Execute();
            return order;
        }

        // the app declares the device's queue (exclusive to its connection) on a background task: wait until it
        // stands, which another connection learns as "locked" (405) instead of "not found" (404)
        static async Task QueueDeclared(PubSubConfiguration pubSub, string queue)
        {
            var factory = new ConnectionFactory { HostName = pubSub.host, Port = pubSub.port, UserName = pubSub.userName, Password = pubSub.password };
            using (var connection = factory.CreateConnection())
                for (int attempt = 0; attempt < 50; attempt++)
                {
                    try
                    {
                        // A failed passive declare closes its channel, so each attempt opens a new
                        // one on the same connection.
                        using (var channel = connection.CreateModel()) channel.QueueDeclarePassive(queue);
                        return;
                    }
                    catch (RabbitMQ.Client.Exceptions.OperationInterruptedException e) when (e.ShutdownReason?.ReplyCode == 405)
                    {
                        return;
                    }
                    catch (RabbitMQ.Client.Exceptions.OperationInterruptedException)
                    {
                        await Task.Delay(100);
                    }
                }
        }

        class PaidHandler : IOrderPaidPubSubHandler
        {
            readonly TaskCompletionSource<byte[]> received;
            public PaidHandler(TaskCompletionSource<byte[]> received) { this.received = received; }
            /// <summary>
            /// TrySetResult keeps a second message from throwing. Only the first is kept.
            /// </summary>
            public void handle(byte[] data) => received.TrySetResult(data);
        }
    }
}
