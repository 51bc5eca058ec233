/*
 * Adapts ServiceAgentBase to responses derived from BaseResponse. The status comes from
 * response.header.status. A warning status is wrapped in a SmartWarning and passed to
 * ReportWarning, which throws it unless overridden. An error builds a SmartException from the
 * response, falling back to one built from the HTTP message if that constructor throws. Only
 * ReportWarning is overridable.
 */
using System;
using System.Net.Http;
using Shared;
using ResponseStatus = Shared.ResponseStatus;

namespace MivaLin.ServiceAgent
{
    public abstract class SmartResponseServiceAgentBase<TResponseBase> : ServiceAgentBase<TResponseBase>
        where TResponseBase : BaseResponse
    {
        protected sealed override ResponseStatus? GenerateStatusFromResponse(TResponseBase response)
        {
            try
            {
                // A null response or header yields null, and the catch also maps any exception
                // during the read to null.
                return response?.header?.status;
            }
            catch
            {
                return null;
            }
        }

        protected sealed override bool HandleWarningStatusCode(Action<TResponseBase> successCallback, TResponseBase response)
        {
            return ReportWarning(new SmartWarning(response), successCallback, response);
        }

        protected virtual bool ReportWarning(SmartWarning smartWarning, Action<TResponseBase> successCallback, TResponseBase response)
        {
            throw smartWarning;
        }

        protected sealed override SmartException DeserializeSmartExceptionFromHeaderResponse(HttpResponseMessage httpResponseMessage, TResponseBase response)
        {
            try
            {
                return new SmartException(response);
            }
            catch
            {
                return this.GenerateSmartExceptionFromResponse(httpResponseMessage);
            }
        }
    }
}
