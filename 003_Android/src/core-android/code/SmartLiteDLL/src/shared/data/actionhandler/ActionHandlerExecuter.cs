/*
 * Runs action handlers and keeps a process-wide list of cancellation sources that requestCancel
 * hands, one by one, to a caller-supplied action. ExecuteAsync refuses a second call on the same
 * instance while one is running and clears the static cancel flag before each run.
 * SilentExecuteAsync skips both the guard and the flag reset. While the flag is set, sources can
 * be neither added nor removed, so the list stays as it was at cancel time until the next
 * ExecuteAsync clears the flag.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;

namespace Shared{
    public class ActionHandlerExecuter {
        /// <summary>
        /// Static, so one cancel request is seen by every executer instance.
        /// </summary>
        public static bool cancelRequested { get; private set; }
        public bool isInProcess { get; set; }
        private static List<CancellationTokenSource> cancelSrcs;
        
        public async Task<bool> ExecuteAsync(IActionHandlerBase actionHandler, Action<ActionHandlerOutcome> callback = null){
            initializeCancelationTokenSource();
            // The caller learns of the rejection through the callback with InProcess and the false
            // return; the running handler is not touched.
            if (isInProcess) {
                callback?.Invoke(ActionHandlerOutcome.InProcess);
                return false;
            }
            cancelRequested = false;
            isInProcess = true;
            ActionHandlerOutcome outcome;
            try {
                outcome = await actionHandler.ExecuteAsync();
            } finally {
                isInProcess = false;
            }
            callback?.Invoke(outcome);
            return true;
        }

        public async Task<bool> SilentExecuteAsync(IActionHandlerBase actionHandler, Action<ActionHandlerOutcome> callback = null){
            initializeCancelationTokenSource();
            ActionHandlerOutcome outcome = await actionHandler.ExecuteAsync();

            callback?.Invoke(outcome);
            return true;
        }

        /// <summary>
        /// The action is applied to each registered source, for example s =&gt; s.Cancel(); with no
        /// list yet, nothing happens.
        /// </summary>
        public void requestCancel(Action<CancellationTokenSource> cancelToken) {
            cancelRequested = true;
            cancelSrcs?.ForEach(cancelToken);
        }

        /// <summary>
        /// Creates the list lazily, but not while a cancel request is pending.
        /// </summary>
        private static void initializeCancelationTokenSource() {
            if(cancelRequested){
                return;
            } 
            
            if(cancelSrcs == null) {
                cancelSrcs = new List<CancellationTokenSource>();
            }
        }

        public static void addCancelationTokenSource(CancellationTokenSource token){
            if(cancelRequested){
                return;
            } 
            initializeCancelationTokenSource();
            cancelSrcs.Add(token);
        }

        public static void removeCancelationTokenSource(CancellationTokenSource token){
            if(cancelRequested){
                return;
            } 
            if(cancelSrcs?.Contains(token) == true){
                cancelSrcs.Remove(token);
            }
        }
    }
}
