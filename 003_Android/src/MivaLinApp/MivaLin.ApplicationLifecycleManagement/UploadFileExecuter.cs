/*
 * Uploads the collected logs to a storage bucket, fetching a cloud token first when none is
 * cached. A run begins with execute and ends in executeFinish, which calls the caller's completion
 * once, clears the logs and resets the retry count. Every action handler run goes through
 * ExecuteActionHandlerAsync, which increments the shared retries counter. Token fetches and
 * uploads therefore draw on one budget of maxRetries runs. An Unauthorized upload refreshes the
 * token and restarts execute.
 */
using System;

namespace Shared
{
    public class UploadFileExecuter
    {
        /// <summary>
        /// Bounds the total number of handler runs per execute cycle, counting token fetches and
        /// uploads together.
        /// </summary>
        private const int maxRetries = 2;
        private int retries = 0;
        private bool supported = false;
        private string googleToken;

        private System.Action completionHandler;

        public void execute(System.Action completion)
        {

            completionHandler = completion;

            // Without setIsSupported(true), or once the budget is spent, the caller is completed
            // at once without uploading.
            if (!supported || retries >= maxRetries)
            {
                executeFinish();
                return;
            }

            executeInternal();

        }

        /// <summary>
        /// Shoudl be called as part of initialization
        /// </summary>
        /// <param name="supported">If true, the logs may be uploaded</param>
        public void setIsSupported(bool supported)
        {
            this.supported = supported;
        }

        private void executeInternal()
        {
            var token = getGoogleToken();
            if (token == null)
            {
                // No cached token, so the upload waits until the refresh succeeds. A failed
                // refresh finishes the cycle instead.
                refreshGoogleToken(() => uploadFile());
                return;

            }
            uploadFile();
        }

        private void uploadFile()
        {
            IUploadFileActionHandler actionHandler = SmartResolver.GetInstance<IUploadFileActionHandler>();
            var bucket = getBucket();
            // Without a bucket for logs there is nothing to upload to, so the cycle ends here.
            if (bucket == null)
            {
                executeFinish();
                return;
            }
            actionHandler.initialize(
                    bucket,
                    SmartLogger.getLogs(),
                    getGoogleToken()
            );
            // false means an Unauthorized result is passed back here instead of fetching the app
            // token again.
            ExecuteActionHandlerAsync(false, actionHandler, (outcome) =>
            {
                if (outcome == ActionHandlerOutcome.Unauthorized)
                {
                    // Example: the first run fetches a token (retries 0→1) and uploads (1→2). If
                    // the upload is Unauthorized, the refresh is refused because retries is 2, so
                    // executeFinish runs.
                    refreshGoogleToken(() =>
                    {
                        retries++;
                        execute(completionHandler);
                    });
                    return;
                }
                executeFinish();
            });
        }

        private string getBucket()
        {
            Shared.MivaLin.Interfaces.IBucketProvider bucketProvider = SmartResolver.GetInstance<Shared.MivaLin.Interfaces.IBucketProvider>();
            if (bucketProvider == null)
            {
                return null;
            }
            return bucketProvider.provideForLogs();
        }

        private string getGoogleToken()
        {
            return googleToken;
        }

        private void refreshGoogleToken(System.Action completion)
        {
            var actionHandeler = SmartResolver.GetInstance<IGetGoogleCloudTokenActionHandler>();
            // The handler hands back the token through this callback, and it is cached in
            // googleToken for later uploads.
            actionHandeler.initialize((token) =>
            {
                googleToken = token;
            });
            ExecuteActionHandlerAsync(true, actionHandeler, outcome =>
            {
                if (outcome == ActionHandlerOutcome.Success)
                {
                    completion?.Invoke();
                    return;
                }

                executeFinish();
            });
        }

        private async void ExecuteActionHandlerAsync(
                               Boolean requireMivalinToken,
                                    IActionHandlerBase actionHandler,
                                    Action<ActionHandlerOutcome> completion)
        {
            // Each run uses one retry, including the re-run after a new app token, so this check
            // also stops that loop.
            if (retries >= maxRetries)
            {
                executeFinish();
                return;
            }
            retries++;
            var outcome = await actionHandler.ExecuteAsync();
            if (outcome == ActionHandlerOutcome.Unauthorized)
            {
                if (requireMivalinToken)
                {
                    // For handlers that need the app token, an Unauthorized result fetches a new
                    // app token and then runs the same handler again.
                    new Shared.GetTokenExecuter().execute(() => {
                        ExecuteActionHandlerAsync(requireMivalinToken, actionHandler, completion);
                    }, false);
                }
                else
                {
                    completion?.Invoke(outcome);
                }
            }
            else
            {
                completion?.Invoke(outcome);
            }
        }

        private void executeFinish()
        {
            // The handler is cleared after it is called, so a later executeFinish in the same
            // cycle does not call the caller again. Resetting retries lets the next execute start
            // with a full budget.
            completionHandler?.Invoke();
            this.completionHandler = null;
            SmartLogger.removeLogs();
            retries = 0;
        }

    }
}
