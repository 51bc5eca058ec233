// Stand-in for the MivaLin back-end server: publishes the push messages the app's SmartRabbitPubSub consumes
// (SmartPubSuMessage with a base64 JSON PushOrderPubSubClientRequest) to the device's queue on a local RabbitMQ.
using System;
using System.Text;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using RabbitMQ.Client;
using Shared;

namespace MivaLin.Server
{
    public class Push : IDisposable
    {
        public static string Host = Environment.GetEnvironmentVariable("MIVALIN_RABBIT_HOST") ?? "127.0.0.1";
        /// <summary>The RabbitMQ port: the one the seed gives the app (config.pubSubPort).</summary>
        public int Port = 5672;
        readonly ILogger log;
        IConnection connection;

        public Push(ILogger log) { this.log = log; }

        /// <summary>Publishes to the queue named by the device UUID (the app declares it, exclusive and auto-delete,
        /// on the default exchange); if RabbitMQ is not running or the queue is gone, it logs and goes on.</summary>
        public void Publish(string deviceUuid, PubSubMessageType type, long deviceId, long orderId, OrderStatus status, double totalPrice)
        {
            if (string.IsNullOrEmpty(deviceUuid)) return;
            var body = new PushOrderPubSubClientRequest { deviceId = deviceId, orderId = orderId, status = status, totalPrice = totalPrice };
            var message = new SmartPubSuMessage
            {
                messageType = type, messageId = Guid.NewGuid().ToString(),
                messageBody = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body))
            };
            try
            {
                lock (this)
                {
                    if (connection == null || !connection.IsOpen)
                        connection = new ConnectionFactory { HostName = Host, Port = Port, UserName = "guest", Password = "guest", VirtualHost = "/" }.CreateConnection();
                    using (var channel = connection.CreateModel())
                        channel.BasicPublish("", deviceUuid, null, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(message)));
                }
                log?.LogInformation("push {0} of order {1} to {2}", type, orderId, deviceUuid);
            }
            catch (Exception e)
            {
                log?.LogWarning("push {0} of order {1} to {2} not sent: {3}", type, orderId, deviceUuid, e.Message);
            }
        }

        /// <summary>Closes the RabbitMQ connection (when the server stops: its open connection would keep the process alive).</summary>
        public void Dispose()
        {
            lock (this)
            {
                try { connection?.Close(); connection?.Dispose(); }
                catch (Exception e) { log?.LogWarning("push connection not closed: {0}", e.Message); }
                connection = null;
            }
        }
    }
}
