/*
 * Defines the request and response for fetching linked item barcodes, and the agent that sends
 * them. Initialize stores the order id and callback and reads the URL from IServiceUrlProvider.
 * Execute wraps the order id in a GetLinkedItemBarcodesRequest and loads it. The response's
 * barcodeMap goes to the callback.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared.MivaLin.Contracts.Model;
using MivaLin.ServiceAgent;

namespace Shared
{
	public class GetLinkedItemBarcodesRequest : BaseOrderRequest
	{
		public GetLinkedItemBarcodesRequest(long orderId) : base(orderId)
		{
		}
	}

	public class GetLinkedItemBarcodesResponse : BaseResponse
	{
		public Dictionary<String, String[]> barcodeMap { get; set; }
	}

	public class GetLinkedItemServiceAgent: SmartResponseServiceAgentBase<GetLinkedItemBarcodesResponse>, IGetLinkedItemServiceAgent
	{
		private Action<Dictionary<string, string[]>> callback;
		private string url;
		private long orderId { get; set; }

		public void Initialize(long orderId, Action<Dictionary<string, string[]>> callback)
		{
			this.orderId = orderId;
			this.callback = callback;
			url = SmartResolver.GetInstance<IServiceUrlProvider>().GetLinkedItemBarcodesUrl();
		}

		async public Task Execute()
		{
			var request = new GetLinkedItemBarcodesRequest(orderId);

			var parameters = new HttpClientParameters(url, request);

			await GeneralAsyncLoad(parameters, successCallback);
		}

		/// <summary>
		/// Only barcodeMap is forwarded: a null map reaches the callback as null, and nothing is
		/// called when no callback was given.
		/// </summary>
		private void successCallback(GetLinkedItemBarcodesResponse dict)
		{
			callback?.Invoke(dict.barcodeMap);
		}
	}
}
