/*
 * Uploads a text to a storage bucket through its service agent, as a .txt file whose folder and
 * name come from the local time and the device id. Success is set only by the agent's success
 * callback; network errors give Offline, and other errors and warnings give Failed.
 */
using System;
using MivaLin.ServiceAgent.Google;

namespace Shared
{
	public class UploadFileActionHandler : ActionHandlerBase, IUploadFileActionHandler
    {
        string bucketName;
        string fileToUpload;
        string token;

        public void initialize(string bucketName, string fileToUpload, string token)
        {
            this.bucketName = bucketName;
            this.fileToUpload = fileToUpload;
            this.token = token;
        }

        public async System.Threading.Tasks.Task<ActionHandlerOutcome> ExecuteAsync()
        {
            var serviceAgent = SmartResolver.GetInstance<IUploadFileServiceAgent>();
            // One timestamp feeds both path and name, so the folder date and file time always
            // match.
            var now = DateTime.Now;
            serviceAgent.initialize(bucketName, getFilePath(now) ?? "", getFileName(now) + ".txt", fileToUpload, token, onSuccess);
            await ExecuteAsync(serviceAgent);
            return outcome;
        }

        private void onSuccess()
        {
            outcome = ActionHandlerOutcome.Success;
        }

        private string getFilePath(DateTime date)
        {
            var year = date.Year.ToString();
            var month = getStringDate(date.Month);
            var day = getStringDate(date.Day);
            // Year, then zero-padded month and day; e.g. month 3 and day 7 give
            // logs/<year>/03/07/.
            return "logs/" + year + "/" + month + "/" + day + "/";
        }

        private string getFileName(DateTime date)
        {
            var hour = getStringDate(date.Hour);
            var min = getStringDate(date.Minute);
            var sec = getStringDate(date.Second);
            long? deviceId = DeviceUtils.getId();
            // Zero-padded time, then the device id; e.g. 9:05:30 and id 42 give "09:05:30 - 42",
            // and a null id leaves nothing after the dash.
            return $"{hour}:{min}:{sec} - {deviceId}";
        }

        private String getStringDate(int date)
        {
            // Pads single digits to two places: 7 gives "07", and 12 stays "12".
            return date < 10 ? "0" + date : date.ToString();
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
