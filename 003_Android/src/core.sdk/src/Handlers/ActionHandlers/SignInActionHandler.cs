/*
 * Signs the device in through a resolved service agent, passing the sign-in data and location. The
 * callback logs the returned device id, stores the device in the application lifecycle manager and
 * generates the outcome.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent;


namespace Shared {
    public class SignInActionHandler : SignInActionHandlerBase, ISignInActionHandler {
        private SignInData signInData;
        private Location location;
        /// <summary>
        /// Call this before ExecuteAsync so the agent receives the sign-in data and location.
        /// </summary>
        public void Initialize(SignInData signInData, Location location) {
            this.signInData = signInData;
            this.location = location;
        }
        public async Task<ActionHandlerOutcome> ExecuteAsync() {
            SmartLogger.info(GetType().Name, "Executing sign in");
            var serviceAgent = SmartResolver.GetInstance<ISignInServiceAgent>();
            serviceAgent.Initialize(signInData, location, callback);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        private void callback(Device device) {
            // Reads device.id, so the agent must call back with a non-null device.
            SmartLogger.info(GetType().Name, "Sign in ended - deviceId - " + device.id);
            SmartResolver.GetInstance<IApplicationLifecycleManager>().SetDevice(device);
            generateOutcome();
        }

        protected override void ReportError(SmartException smartException) {
            // A NOT_FOUND_EXCEPTION error is routed to ReportServiceNotFound and skips the base
            // reporter.
            if (smartException.code == (int)Codes.NOT_FOUND_EXCEPTION) {
                ReportServiceNotFound();
                return;
            }

            base.ReportError(smartException);
        }
    }
}
