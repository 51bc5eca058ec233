/*
 * Fetches an invoice for an order as raw bytes, with subclasses choosing the service agent.
 * Non-empty data sets Success and passes through decryptData to the caller's callback; decryptData
 * returns the data unchanged unless overridden. Empty or null data and any reported error give
 * InvoiceNotFound, and network errors give Offline.
 */
using System;
using System.Threading.Tasks;
using MivaLin.ServiceAgent;

namespace Shared
{
  public abstract class GetInvoiceActionHandlerBase : ActionHandlerBase, IGetInvoiceActionHandlerBase
  {
    private long orderId;
    private Action<byte[]> successCallback;

    protected abstract IGetInvoiceServiceAgentBase createServiceAgent();

    public void initialize(long orderId, Action<byte[]> successCallback)
    {
      this.orderId = orderId;
      this.successCallback = successCallback;
    }

    public async Task<ActionHandlerOutcome> ExecuteAsync()
    {
      var serviceAgent = createServiceAgent();
      serviceAgent.Initialize(orderId, callback);
      await ExecuteAsync(serviceAgent);
      return outcome;
    }

    private void callback(byte[] data)
    {
      // A zero-length array counts as not found, so the success callback never receives empty
      // data.
      if (data != null && data.Length > 0)
      {
        outcome = ActionHandlerOutcome.Success;

        var decryptedData = decryptData(data);

        successCallback?.Invoke(decryptedData);
      }
      else
      {
        outcome = ActionHandlerOutcome.InvoiceNotFound;
      }
    }

    protected override void handleNetworkException(SmartException smartException)
    {
      outcome = ActionHandlerOutcome.Offline;
    }

    protected override void ReportError(SmartException smartException)
    {
      outcome = ActionHandlerOutcome.InvoiceNotFound;
    }

    protected virtual byte[] decryptData(byte[] encryptedData)
    {
      return encryptedData;
    }
  }
}
