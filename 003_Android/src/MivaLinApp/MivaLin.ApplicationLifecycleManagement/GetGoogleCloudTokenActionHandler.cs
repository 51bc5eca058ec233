using System;
using Shared;
using Shared.Events;
using com.mivalin.common.services;
using com.mivalin.framework.data;
using MivaLin.Common;
using MivaLin.ServiceAgent;
using com.mivalin.framework.service;
using MivaLin.Devices;
using com.mivalin.framework.exceptions;
using System.Threading.Tasks;
using com.mivalin.framework.events;
using com.mivalin.devices.api;
using AndroidViews;
using com.mivalin.common.firebase;
using com.mivalin.common.services.action;
using MivaLin.ServiceAgent.Google;

namespace Shared
{
    public class GetGoogleCloudTokenActionHandler : ActionHandlerBase, IGetGoogleCloudTokenActionHandler
    {
        Action<string> callback;

        public void initialize(System.Action<string> callback)
        {
            this.callback = callback;
        }

        public async Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IGetGoogleCloudTokenServiceAgent>();
            serviceAgent.initialize(successCallback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        private void successCallback(string token)
        {
            callback?.Invoke(token);
            outcome = ActionHandlerOutcome.Success;
        }

        protected override void handleNetworkException(SmartException smartException)
        {
            outcome = ActionHandlerOutcome.Offline;
        }

        protected override void ReportError(SmartException smartException)
        {
            outcome = ActionHandlerOutcome.Failed;
        }

        protected override void ReportWarning(SmartWarning smartWarning)
        {
            outcome = ActionHandlerOutcome.Failed;
        }

    }
}
