// ReSharper disable All

namespace MivaLin.ServiceAgent
{
  using System;
  using System.Net;
  using System.Net.Http;
  using Newtonsoft.Json;
  using System.Text;
  using System.Threading;
  using System.Threading.Tasks;
  using Shared;

  /// <summary>
  /// Shared HTTP pipeline for service calls whose JSON replies deserialize to TResponseBase.
  /// GeneralAsyncLoad sends a POST with a JSON body or a GET under a cancellation source that fires
  /// after SecondsForTimeOut. It then hands the reply to BaseProcessResponse, which checks the HTTP
  /// status, deserializes the body and routes it by a status a subclass may derive. Network, status
  /// and parsing failures are all turned into SmartException subtypes and rethrown to the awaiting
  /// caller, so the success callback runs only for an accepted reply.
  /// </summary>
  public abstract class ServiceAgentBase<TResponseBase>
  {
    /// <summary>
    /// Used both for the client created on each call and for the cancellation deadline; 15 seconds
    /// unless a subclass overrides it.
    /// </summary>
    protected virtual int SecondsForTimeOut { get; set; } = 15;

    /// <summary>
    /// Replaced on every GeneralAsyncLoad call, so Cancel reaches only this instance's most recent
    /// request.
    /// </summary>
    protected CancellationTokenSource cancelSrc;

    /// <summary>
    /// Resolved when the agent is constructed; supplies the server IP for the offline-flag check
    /// and the configuration that enables request logging.
    /// </summary>
    protected IApplicationLifecycleManager applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();

    /// <summary>
    /// The callback is invoked only through HandleOkStatusCode on an accepted reply; on any
    /// exception nothing is called back and a SmartException is thrown after cleanup.
    /// </summary>
    protected async Task GeneralAsyncLoad(HttpClientParameters parameters, Action<TResponseBase> callback)
    {
      SmartLogger.info("Service called", this.GetType());
      string url = parameters.url;
      object obj = parameters.obj;
      DateTime start = System.DateTime.Now;
      string startDate = start.Hour.ToString() + ":" + start.Minute.ToString() + "." + start.Second.ToString();
      cancelSrc = new CancellationTokenSource();
      cancelSrc.CancelAfter(TimeSpan.FromSeconds(SecondsForTimeOut));
      // Registered so that code outside this agent can cancel the pending request; the finally
      // block unregisters it.
      ActionHandlerExecuter.addCancelationTokenSource(cancelSrc);

      HttpResponseMessage httpResponseMessage = null;
      HttpClient client = null;

      try
      {
        // Created inside the try so that a failure to build the client is also converted into a
        // SmartException.
        client = SmartHttpClient.Instance.Create(SecondsForTimeOut, parameters);

        log(this.GetType(), "START - " + startDate + " - " + url, SmartLogger.Type.Info);
        
        // Only Post sends a body; every other method value goes out as a GET with no content.
        if(parameters.method == HttpRequestMethod.Post)
        {
          var requestContent = getRequestJson(obj);
          log(this.GetType(), "Service request content json - " + requestContent, SmartLogger.Type.Info);
          HttpContent content = new StringContent(requestContent, Encoding.UTF8, "application/json");
          content.Headers.TryAddWithoutValidation("Accept-Encoding", "gzip, deflate, sdch");

          httpResponseMessage = await client.PostAsync(url, content, cancelSrc.Token);
        }
        else
        {
          httpResponseMessage = await client.GetAsync(url, cancelSrc.Token);
        }

        DateTime requestEnd = System.DateTime.Now;
        string requestEndTime = requestEnd.Hour.ToString() + ":" + requestEnd.Minute.ToString() + ":" + requestEnd.Second.ToString();
        log(this.GetType(), "SERVER FINISHED - " + requestEndTime + " - " + url + " TOTAL: " + new TimeSpan(System.DateTime.Now.Ticks - start.Ticks).TotalMilliseconds.ToString() + "ms", SmartLogger.Type.Info);

        // Reached only when the server answered, whatever its HTTP status, so a reply from the
        // configured server IP clears the offline flag.
        if(url.Contains(applicationLifecycleManager.GetServerIp()))
        {
          BaseViewModel.lastOperationOffline = false;
        }

        // Exceptions thrown while checking or parsing the reply, or by the callback itself, land
        // in the catch below just like network errors.
        await BaseProcessResponse(callback, httpResponseMessage);

        DateTime end = System.DateTime.Now;
        string endDate = end.Hour.ToString() + ":" + end.Minute.ToString() + "." + end.Second.ToString();

        log(this.GetType(), "FINISHED - " + endDate + " - " + url + " TOTAL: " + new TimeSpan(System.DateTime.Now.Ticks - start.Ticks).TotalMilliseconds.ToString() + "ms", SmartLogger.Type.Info);
      }
      catch (Exception e)
      {
        SmartException SE = GenerateSmartExceptionFromException(e);

        SmartLogger.error(GetType().ToString(), "FINISH With Errors");
        SmartLogger.error(GetType().ToString() + " SmartException message", SE.Message);
        SmartLogger.error(GetType().ToString() + " Exception message", e.Message);
        SmartLogger.error(GetType().ToString() + " Exception stack trace", e.StackTrace);

        string endDate = System.DateTime.Now.Hour.ToString() + ":" + System.DateTime.Now.Minute.ToString() + ":" + System.DateTime.Now.Second.ToString();

        log(this.GetType(), "FINISH With Errors - " + endDate + " - " + url + " TOTAL: " + new TimeSpan(System.DateTime.Now.Ticks - start.Ticks).TotalMilliseconds.ToString() + "ms", SmartLogger.Type.Error);

        // BaseReportError always throws, so the converted exception propagates to the caller once
        // finally has run.
        BaseReportError(SE, url, obj, callback);
      }
      finally
      {
        // Runs on success and failure alike: the token is unregistered and the reply and client
        // are disposed on every call.
        ActionHandlerExecuter.removeCancelationTokenSource(cancelSrc);
        httpResponseMessage?.Dispose();
        client?.Dispose();
        client = null;
      }
    }


    protected Task GeneralAsyncLoad<T>(HttpClientParameters parameters, Action<T> callback) where T : TResponseBase
    {
      // Casts each response to T inside the callback, so a failing cast is thrown inside
      // GeneralAsyncLoad's try and converted like any other error.
      return GeneralAsyncLoad(parameters, response => callback?.Invoke((T)response));
    }

    /// <summary>
    /// The body is read before the HTTP status is checked, so an error body can be parsed into an
    /// exception; only a passing status leads to deserializing it as TResponseBase.
    /// </summary>
    protected virtual async Task<bool> BaseProcessResponse(Action<TResponseBase> successCallback, HttpResponseMessage httpResponseMessage)
    {

      string content = await GetJson(httpResponseMessage);
      EnsureSuccessStatusCode(httpResponseMessage, content);

      log(this.GetType(), "Service response content json - " + content, SmartLogger.Type.Info);

      var response = GetResponse(content);
      ResponseStatus? status = GenerateStatusFromResponse(response);

      // The base hook always returns null, so unless a subclass derives a status, every parsed
      // reply goes to the success callback.
      if(status == null)
      {
        HandleOkStatusCode(successCallback, response);
        return true;
      }

      switch(status)
      {
        case ResponseStatus.Ok:
          HandleOkStatusCode(successCallback, response);
          return true;
        // The base warning handler returns true without calling the callback, so a warning reply
        // gets no callback unless a subclass overrides it.
        case ResponseStatus.Warning:
          return HandleWarningStatusCode(successCallback, response);
        case ResponseStatus.Error:
          // HandleErrorStatus throws when it can build an exception; if it builds none, the call
          // ends with false and no callback.
          HandleErrorStatus(httpResponseMessage, response);
          return false;
      }

      return true;
    }

    protected virtual ResponseStatus? GenerateStatusFromResponse(TResponseBase response)
    {
      return null;
    }


    private void EnsureSuccessStatusCode(HttpResponseMessage httpResponseMessage, string content)
    {
      var statusCode = httpResponseMessage.StatusCode;
      if(statusCode == HttpStatusCode.OK || httpResponseMessage.IsSuccessStatusCode) return;

      if(statusCode == HttpStatusCode.Unauthorized) throw new UnauthorizedSmartException();

      var smartError = DeserializeSmartException(httpResponseMessage, content);

      // A non-success reply whose body declares a non-error header is let through and parsed as a
      // normal response.
      if(smartError == null) return;

      throw smartError;
    }

    protected void HandleOkStatusCode(Action<TResponseBase> successCallback, TResponseBase response)
    {
      successCallback?.Invoke(response);
    }

    protected virtual bool HandleWarningStatusCode(Action<TResponseBase> successCallback, TResponseBase response)
    {
      return true;
    }

    protected void HandleErrorStatus(HttpResponseMessage httpResponseMessage, TResponseBase response)
    {
      var errorResponse = DeserializeSmartExceptionFromHeaderResponse(httpResponseMessage, response);

      if(errorResponse == null) return;

      throw errorResponse;
    }

    private void BaseReportError(SmartException smartException, string url, object obj, Action<TResponseBase> successCallback)
    {
      throw smartException;
    }

    private SmartException DeserializeSmartException(HttpResponseMessage httpResponseMessage, string content)
    {
      try
      {

        // A body whose code field is 0 or absent is reread as a BaseResponse; a nonzero code keeps
        // the parsed exception but replaces its code with the HTTP-derived one, so 500 becomes
        // 80500.
        var SE = JsonConvert.DeserializeObject<SmartException>(content);

        if(SE.code == 0)
        {
          var httpResponsemaybeException = JsonConvert.DeserializeObject<BaseResponse>(content);
          // Returns null only when a header exists and is not Error; a missing header still yields
          // an exception built from the response.
          if(httpResponsemaybeException.header != null && httpResponsemaybeException.header.status != ResponseStatus.Error)
          {
            return null;
          }
          SE = new SmartException(httpResponsemaybeException);
        }
        else
        {
          SE.code = getGeneralExceptionCode((int)httpResponseMessage.StatusCode);
        }

        return SE;

      }
      catch
      {
        return GenerateSmartExceptionFromResponse(httpResponseMessage);
      }
    }

    protected SmartException GenerateSmartExceptionFromResponse(HttpResponseMessage httpResponseMessage)
    {
      try
      {
        // Uses HttpResponseMessage's own check to get an exception for non-2xx codes and
        // classifies it with the status code; a 2xx reply returns null.
        httpResponseMessage.EnsureSuccessStatusCode();
      }
      catch(Exception e)
      {
        return GenerateSmartExceptionFromException(e, (int)httpResponseMessage.StatusCode);
      }
      return null;

    }

    protected virtual SmartException DeserializeSmartExceptionFromHeaderResponse(HttpResponseMessage httpResponseMessage, TResponseBase response)
    {
      return GenerateSmartExceptionFromResponse(httpResponseMessage);
    }

    /// <summary>
    /// Checks run in a fixed order and the first match wins: an existing SmartException, then
    /// network and cancellation errors, JSON and cast errors, null references, an SSL handshake
    /// timeout message, a 403 code, and finally a general exception.
    /// </summary>
    private SmartException GenerateSmartExceptionFromException(Exception exception, int httpCode = 0)
    {
      if(exception is SmartException)
      {
        return exception as SmartException;
      }

      Exception innerException = getInnerException(exception);
      SmartException generatedSmartException;
      var smartExResolver = SmartResolver.GetInstance<INetworkExceptionResolver>();

      if(innerException is System.Net.Sockets.SocketException || 
        innerException is OperationCanceledException || 
        innerException is WebException || 
        exception is TaskCanceledException ||
        smartExResolver.checkIfIsNetworkException(exception))
      {
        generatedSmartException = new TimeOutSmartException();
      }
      else if(innerException is JsonException || innerException is JsonSerializationException || innerException is InvalidCastException 
              || exception is JsonException || exception is JsonSerializationException || exception is InvalidCastException)
      {
        generatedSmartException = new GenralJsonSerializtionSmartException();
      }
      else if(innerException is NullReferenceException || exception is NullReferenceException)
      {
        generatedSmartException = new GenralNullReferenceSmartException();
      }
      else if(exception.Message.Contains("SSL handshake timed out"))
      {
        generatedSmartException = new GeneralSSLTimeOutSmartException();
      }
      else if(httpCode == 403)
      {
        generatedSmartException = new ServiceForbiddenSmartException();
      }
      else
      {
        generatedSmartException = new GeneralSmartException();

        // With an HTTP code, the code is prefixed, so 404 becomes 80404; otherwise the resolver
        // may supply a code, and a 0 from it leaves the default.
        if(httpCode != 0)
        {
          int generatedHttpCode = getGeneralExceptionCode(httpCode);
          generatedSmartException.code = generatedHttpCode;
        }
        else
        {
          int smartExceptionCode = smartExResolver.getGeneralSmartExceptionCode(exception);
          if(smartExceptionCode != 0)
          {
            generatedSmartException.code = smartExceptionCode;
          }
        }
      }

      return generatedSmartException;
    }

    private Exception getInnerException(Exception exception)
    {
      // Follows InnerException links down to the deepest one; an exception with no inner exception
      // is returned itself.
      if(exception.InnerException == null)
      {
        return exception;
      }
      else
      {
        return getInnerException(exception.InnerException);
      }

    }

    private int getGeneralExceptionCode(int code)
    {
      // Prepends the digits 80 to the decimal code, so 403 gives 80403.
      return int.Parse("80" + code.ToString());
    }

    protected virtual TResponseBase GetResponse(string json)
    {
      var settings = createJsonSettings();
      return JsonConvert.DeserializeObject<TResponseBase>(json, settings);
    }

    protected async Task<string> GetJson(HttpResponseMessage httpResponseMessage)
    {
      return await httpResponseMessage.Content.ReadAsStringAsync();
    }

    protected virtual JsonSerializerSettings createJsonSettings()
    {
      // Returns null when the resolver yields no IJsonSettings.
      return SmartResolver.GetInstance<IJsonSettings>()?.getSettings();
    }

    protected virtual string getRequestJson(object obj)
    {
      // Request bodies use the same settings as reply parsing, so a change there affects both
      // directions.
      var settings = createJsonSettings();
      return JsonConvert.SerializeObject(obj, settings);
    }

    public void Cancel()
    {
      // Does nothing before the first call; a cancelled request ends in GeneralAsyncLoad's catch
      // and reaches the caller as TimeOutSmartException.
      cancelSrc?.Cancel();
    }


    /// <summary>
    /// Logs with the given type when logging is allowed, otherwise logs at debug level.
    /// </summary>
    private void log(object tag, object log, SmartLogger.Type type)
    {
      if(isLoggingAllowed())
      {
        SmartLogger.log(tag, log, type);
      }
      else
      {
        SmartLogger.debug(tag, log);
      }
    }

    /// <summary>
    /// Checks in ApplicationLifecycleManager if Logging is allowed.
    /// </summary>
    protected bool isLoggingAllowed()
    {
      // A missing configuration, or any null link in the chain, counts as not allowed.
      return applicationLifecycleManager.GetAppConfiguration()?.generalConfiguration?.requestResponseLog ?? false;
    }


  }
}
