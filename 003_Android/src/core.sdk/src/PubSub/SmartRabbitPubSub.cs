/*
 * Connects to RabbitMQ, declares a queue and consumes from it with automatic acknowledgement. Each
 * delivery is decoded as UTF-8 JSON into a SmartPubSuMessage and routed by messageType to a
 * handler resolved from SmartResolver, which then deserializes the message body itself. The
 * connection and channel fields are filled during connect and closed by disconnect.
 */
using Newtonsoft.Json;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using System.Linq;
using System.Text;

namespace Shared {
    public class SmartRabbitPubSub : ISmartRabbitPubSub {
        private IModel channel;
        private IConnection connection;

        public void connect(PubSubParameters pubSubParameters) {
            var factory = createFactory(pubSubParameters);
            // createChannel also stores the connection field, which disconnect later needs.
            channel = createChannel(pubSubParameters.queue, factory);
            EventingBasicConsumer consumer = createConsumer(channel);
            // autoAck is true, so the broker treats each message as acknowledged on delivery and
            // will not redeliver it if a handler fails.
            channel.BasicConsume(pubSubParameters.queue, true, consumer);
        }

        public void disconnect() {
            // The null-conditional checks make disconnect do nothing before connect; the channel
            // is closed before its connection.
            if (channel?.IsOpen == true) {
                channel.Close();
            }
            if (connection?.IsOpen == true) {
                connection.Close();
            }
        }

        private void messageReceived(object sender, BasicDeliverEventArgs e) {
            var data = e.Body.ToArray();
            var str = Encoding.UTF8.GetString(data);
            SmartPubSuMessage smartMessage = JsonConvert.DeserializeObject<SmartPubSuMessage>(str);
            handleMessage(smartMessage);
        }

        private void handleMessage(SmartPubSuMessage smartMessage) {
            IPubSubHandler handler = getHandler(smartMessage.messageType);
            // Message types with no mapped handler are dropped silently.
            if (handler != null) {
                handler.handle(smartMessage.messageBody);
            }
        }

        /// <summary>
        /// OrderPushed and OverrideValidation both go to the override validation handler, and
        /// OrderPaid goes to its own handler; a subclass can override this mapping.
        /// </summary>
        protected virtual IPubSubHandler getHandler(PubSubMessageType messageType) {
            switch (messageType) {
                case PubSubMessageType.OrderPushed:
                case PubSubMessageType.OverrideValidation:
                    return SmartResolver.GetInstance<IOverrideValidationPubSubHandler>();
                case PubSubMessageType.OrderPaid:
                    return SmartResolver.GetInstance<IOrderPaidPubSubHandler>();
                default:
                    return null;
            }
        }

        private ConnectionFactory createFactory(PubSubParameters pubSubParameters) {
            return new ConnectionFactory() {
                HostName = pubSubParameters.hostName,
                Port = pubSubParameters.port,
                UserName = pubSubParameters.userName,
                Password = pubSubParameters.password,
                VirtualHost = "/"
            };
        }

        private IModel createChannel(string queueName, ConnectionFactory factory) {
            connection = factory.CreateConnection();
            var channel = connection.CreateModel();
            // Declares the queue as non-durable, exclusive to this connection and auto-deleted, so
            // it does not outlive the session.
            channel.QueueDeclare(queueName, false, true, true, null);
            return channel;
        }

        private EventingBasicConsumer createConsumer(IModel channel) {
            var consumer = new EventingBasicConsumer(channel);
            // Every delivery on this consumer runs messageReceived.
            consumer.Received += messageReceived;
            return consumer;
        }
    }
}
