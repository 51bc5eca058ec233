/*
 * Runs one HTTP request for a view model and turns the reply into either a handler call or a
 * reported error. GeneralAsyncLoad shows the HUD unless silent, registers a cancellation source on
 * the view model, POSTs JSON when parameters.obj is set and GETs otherwise, then hands the
 * response to BaseProcessResponse. That method decides success from the JSON header status when
 * one parses, and from the HTTP status code when none does. Any thrown exception, including
 * SmartExceptions raised for error replies, is caught, mapped through
 * GenerateSmartExceptionFromException and passed to viewModel.BaseReportError.
 */
using System;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using global::MivaLin.ServiceAgent;
using Newtonsoft.Json;
using MvvmCross.Exceptions;
using System.Net.Http;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Shared.MivaLin.Model;

namespace Shared
{
    public class ServerAsyncLoader : IAsyncLoader
    {
        protected IApplicationLifecycleManager applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();
		/// <summary>
		/// Returns true only when BaseProcessResponse returns true; every failure path reports
		/// through the view model and returns false.
		/// </summary>
		public async Task<bool> GeneralAsyncLoad (BaseViewModel viewModel, HttpClientParameters parameters, Action<byte[], bool> responseStreamHandler, bool silent = false, Action<byte[], bool> errorStreamHandler = null)
		{
			DateTime start = DateTime.Now;
			// Builds a display time without zero padding, so 9:05:07 becomes "9:5.7". It is used
			// only in log lines.
			string time = start.Hour + ":" + start.Minute + "." + start.Second;
			bool returnValue = false;

			// The view model keeps every source it has been given, so its pending requests can be
			// cancelled together.
			if (viewModel.cancelSrcs == null) {
				viewModel.cancelSrcs = new List<CancellationTokenSource> ();
			}

			// Set even for silent calls, so the HUD timeout always follows the latest request's
			// view model.
			HUD.Instance.SecondsForTimeOut = viewModel.SecondsForTimeoutException;

			if (!silent) {
				HUD.Instance.Show ("");
				viewModel.IsLoading = true;
			}

			CancellationTokenSource cancelSrc = new CancellationTokenSource();
			viewModel.cancelSrcs.Add (cancelSrc);
			var foregroundApplication = SmartResolver.GetInstance<IAppForeground> ();

			HttpResponseMessage httpResponseMessage = null;
			HttpClient client = null;
			
			try {

				// Replaces the process-wide callback on each call; it accepts a server certificate
				// only when SslPolicyErrors is None.
				System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) {
					return sslPolicyErrors == SslPolicyErrors.None;
				};
				client = SmartHttpClient.Instance.Create (viewModel.SecondsForTimeoutException, parameters);
				// A non-null body object selects POST with a UTF-8 JSON body; otherwise a plain
				// GET is sent. Both requests observe the registered cancel token.
				if (parameters.obj != null) {
					string content = JsonConvert.SerializeObject (parameters.obj);
					if (isLoggingAllowed ()) {		
						SmartLogger.info (GetType ().ToString (), "START - " + time + " - " + parameters.url + " - " + content);	
					}
					var serializedContent = new StringContent (content, Encoding.UTF8, "application/json");
					serializedContent.Headers.TryAddWithoutValidation ("Accept-Encoding", "gzip, deflate, sdch");
					httpResponseMessage = await client.PostAsync (parameters.url, serializedContent, cancelSrc.Token);
				} else {
					if (isLoggingAllowed ()) {
						SmartLogger.info (GetType ().ToString (), "START - " + time + " - " + parameters.url);
					}
					httpResponseMessage = await client.GetAsync (parameters.url, cancelSrc.Token);
				}

				// BaseProcessResponse may throw a SmartException for error replies, which lands in
				// the catch below instead of returning.
				returnValue = await BaseProcessResponse (responseStreamHandler, errorStreamHandler, httpResponseMessage, silent, viewModel);

				// Reaching here means a response arrived, so the shared offline flag is cleared.
				BaseViewModel.lastOperationOffline = false;
				viewModel.IsLoading = false;

				if (!silent) {
					HUD.Instance.Hide ();
				}

				if (isLoggingAllowed ()) {
					time = DateTime.Now.Hour + ":" + DateTime.Now.Minute + "." + DateTime.Now.Second;
					// Elapsed time is the tick difference between now and start, converted to
					// milliseconds.
					SmartLogger.info (GetType ().ToString (), "FINISHED - " + time + " - " + parameters.url + " TOTAL: " + new TimeSpan (DateTime.Now.Ticks - start.Ticks).TotalMilliseconds + "ms");
				}
				return returnValue;
			} catch (Exception exception) {
				// Hidden even for silent calls, where Show was never called.
				HUD.Instance.Hide ();
                // lets generate new exception
                SmartException smartException = GenerateSmartExceptionFromException(exception);
                if (isLoggingAllowed ()) {
					time = DateTime.Now.Hour + ":" + DateTime.Now.Minute + "." + DateTime.Now.Second;
					SmartLogger.error (GetType ().ToString (), "FINISH With Errors - " + time + " - " + parameters.url + " TOTAL: " + new TimeSpan (DateTime.Now.Ticks - start.Ticks).TotalMilliseconds + "ms");
                    SmartLogger.error(GetType().ToString() + " SmartException message", smartException.Message);
                    SmartLogger.error (GetType ().ToString () + " Exception message", exception.Message);
					SmartLogger.error (GetType ().ToString () + " SmartException stack trace", exception.StackTrace);
				}
				
				viewModel.IsLoadingByException = false;
				// Receives the original URL, body and response handler along with the silent flag.
				viewModel.BaseReportError(smartException, parameters.url, parameters.obj, responseStreamHandler, silent);
			} finally {
				// Runs on success and failure, so the response and client are disposed once per
				// call.
				if (httpResponseMessage != null) {
					httpResponseMessage.Dispose ();
				}
				client?.Dispose ();
				client = null;
			}
			// Reached only after the catch block, because the success path returns from inside
			// try.
			return false;
		}

		void EnsureSuccessStatusCode (HttpResponseMessage httpResponseMessage, string content)
		{
			var statusCode = httpResponseMessage.StatusCode;
			// Status 200 or any 2xx passes. For other codes, a null result from
			// DeserializeSmartException means nothing is thrown.
			if ((int)HttpStatusCode.OK == (int)statusCode || httpResponseMessage.IsSuccessStatusCode) {
				return;
			}
			
			SmartException smartException = DeserializeSmartException (httpResponseMessage, content);
			if (smartException == null) {
				return;
			}
			throw smartException;
		}

		async Task<bool> BaseProcessResponse (Action<byte[], bool> responseStreamHandler, Action<byte[], bool> errorStreamHandler, HttpResponseMessage httpResponseMessage, bool silent, BaseViewModel viewModel)
		{
			// The body is read once as bytes; handlers get the bytes and the string copy is used
			// for status parsing and logging.
			byte[] byteContent = await httpResponseMessage.Content.ReadAsByteArrayAsync ();
			string content = Encoding.UTF8.GetString (byteContent);
			
			if (isLoggingAllowed ()) {
				SmartLogger.info (GetType ().ToString (), content);
			}

			ResponseStatus? status = GenerateStatusFromResponse (content);

			// No parseable header means the HTTP code decides. A non-success code throws;
			// otherwise the body goes to the OK handler.
			if (!status.HasValue) {
				EnsureSuccessStatusCode (httpResponseMessage, content);
				HandleOkStatusCode (responseStreamHandler, byteContent, silent);
				return true;
			}

			// Ok calls the handler and returns true, Warning defers to the view model's answer,
			// Error throws or returns false, and any other status returns true without calling the
			// handler.
			switch (status) {
			case ResponseStatus.Ok:
				HandleOkStatusCode (responseStreamHandler, byteContent, silent);
				break;
			case ResponseStatus.Warning:
				return HandleWarningStatusCode (responseStreamHandler, errorStreamHandler, httpResponseMessage, content, byteContent, silent, viewModel);
			case ResponseStatus.Error:
				HandleErrorStatus (httpResponseMessage, content);
				return false;
			default:
				break;
			}
			return true;
		}

		ResponseStatus? GenerateStatusFromResponse (string content)
		{
			try {
				BaseResponse baseResponse = JsonConvert.DeserializeObject<BaseResponse> (content);
				// A body that is not JSON, or has no header, yields null, which sends
				// BaseProcessResponse down the HTTP-code path.
				return baseResponse == null || baseResponse.header == null ? (ResponseStatus?)null : (ResponseStatus?)baseResponse.header.status;
			} catch {
				return null;
			}
		}

		void HandleOkStatusCode (Action<byte[], bool> responseStreamHandler, byte[] byteContent, bool silent)
		{

			if (responseStreamHandler == null) {
				return;
			}
			responseStreamHandler.Invoke (byteContent, silent);
		}

		bool HandleWarningStatusCode (Action<byte[], bool> responseStreamHandler, Action<byte[], bool> errorStreamHandler, HttpResponseMessage httpResponseMessage, string content, byte[] byteContent, bool silent, BaseViewModel viewModel)
		{
            return viewModel.BaseReportWarning (responseStreamHandler, errorStreamHandler, byteContent, silent);
		}

		void HandleErrorStatus (HttpResponseMessage httpResponseMessage, string content)
		{
			// Returning null here makes HandleErrorStatus skip the throw, so BaseProcessResponse
			// returns false.
			SmartException smartException = DeserializeSmartExceptionFromHeaderResponse (httpResponseMessage, content);
			if (smartException == null) {
				return;
			}
			throw smartException;
		}

		/// <summary>
		/// Builds a SmartException from the whole header response. If parsing fails, it falls back
		/// to one derived from the HTTP status code.
		/// </summary>
		SmartException DeserializeSmartExceptionFromHeaderResponse (HttpResponseMessage httpResponseMessage, string content)
		{
			try {
				BaseResponse systemResponse = JsonConvert.DeserializeObject<BaseResponse> (content);
				return new SmartException (systemResponse);
			} catch {
				return GenerateSmartExceptionFromResponse (httpResponseMessage);
			}
		}

		SmartException DeserializeSmartException (HttpResponseMessage httpResponseMessage, string content)
		{
			try {
				SmartException smartException = JsonConvert.DeserializeObject<SmartException> (content);
				// A code of 0 is treated as not carrying a server error, so the HTTP status is
				// used instead. Parse errors fall back the same way.
				if (smartException.code == 0) {
					return GenerateSmartExceptionFromResponse (httpResponseMessage);
				} else {
					return smartException;
				}
			} catch {
				return GenerateSmartExceptionFromResponse (httpResponseMessage);
			}
		}

		/// <summary>
		/// Uses HttpResponseMessage.EnsureSuccessStatusCode to detect failure. It returns null for
		/// a 2xx response, which tells callers there is nothing to throw.
		/// </summary>
		SmartException GenerateSmartExceptionFromResponse (HttpResponseMessage httpResponseMessage)
		{
			try {
				httpResponseMessage.EnsureSuccessStatusCode ();
			} catch (Exception exception) {
				return GenerateSmartExceptionFromException (exception);
			}
			return null;
		}

        /// <summary>
        /// Classifies by the innermost exception. For example, an exception wrapping a
        /// SocketException becomes TimeOutSmartException, and an existing SmartException is
        /// returned unchanged.
        /// </summary>
        SmartException GenerateSmartExceptionFromException (Exception exception)
        {
            if (exception is SmartException)
            {
                return (SmartException)(exception);
            }
            Exception innerException = getInnerException(exception);
            SmartException smartException;
            if (innerException is SocketException || innerException is OperationCanceledException || innerException is WebException)
            {
                smartException = new TimeOutSmartException();
            }
            else if (innerException is JsonSerializationException || innerException is InvalidCastException)
            {
                smartException = new GenralJsonSerializtionSmartException();
            }
            else if (innerException is NullReferenceException)
            {
                smartException = new GenralNullReferenceSmartException();
            }
            else
            {
                smartException = new GeneralSmartException();
            }
            return smartException;
        }

        /// <summary>
        /// Follows InnerException links to the deepest exception, returning the argument itself
        /// when it has none.
        /// </summary>
        Exception getInnerException (Exception exception)
        {
            if (exception.InnerException == null)
            {
                return exception;
            }
            return getInnerException(exception.InnerException);
        }

        /// <summary>
        /// Logging is off when no app configuration is loaded; otherwise the requestResponseLog
        /// setting decides.
        /// </summary>
        bool isLoggingAllowed(){
			if (applicationLifecycleManager.GetAppConfiguration() == null) {
				return false;
			}
			return applicationLifecycleManager.GetAppConfiguration().generalConfiguration.requestResponseLog;
		}
	}
}
