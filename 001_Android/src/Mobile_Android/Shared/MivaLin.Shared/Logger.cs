/*
 * Collects log lines into one in-memory string and hands it off for upload once it reaches a size
 * limit. Each retainLog call is posted to a dedicated background looper thread, so appending and
 * the size check run one after another on that thread. While an upload is pending, supported is
 * false and new lines are dropped. The upload callback then clears the text and turns collection
 * back on.
 */
using System;
using Android.OS;
using Android.App;
using Shared;
using Shared.MivaLin.Interfaces;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.core
{
    public class Logger : ILogger
    {
        const String logPrefix = "#MIVALIN#";

        Handler slaveHandler;
        String logs;
        bool supported = true;

        public Logger()
        {
            handleBackgroundThread();
        }

        public void retainLog(string log)
        {
            if (supported)
            {
                slaveHandler.Post(() =>
                {
                    const string NEWLINE_TO_WRITE = "\r\n\r\n";
                    // Example entry for "started" at 9:05:03: #MIVALIN# - (09:05:03) - started,
                    // followed by a space and two CRLF pairs.
                    logs = $"{logs}{logPrefix} - ({getReadableDate()}) - {log} {NEWLINE_TO_WRITE}";
                    upload();
                });
            }
        }

        public void removeLogs()
        {
            logs = null;
        }

        public string getLogs()
        {
            return logs;
        }

        String getReadableDate()
        {
            var now = DateTime.Now;
            var hour = getStringDate(now.Hour);
            var minute = getStringDate(now.Minute);
            var second = getStringDate(now.Second);
            var readableDate = hour + ":" + minute + ":" + second;
            return readableDate;
        }

        String getStringDate(int date)
        {
            // Zero-pads to two digits, for example 7 becomes "07".
            if (date >= 10)
                return date.ToString();
            else return "0" + date.ToString();
        }

        void handleBackgroundThread() {
            HandlerThread handlerThread = new HandlerThread("loggerHandlerThread");
            handlerThread.Start();
            slaveHandler = new Handler(handlerThread.Looper, new HandlerCallback());
        }

        void upload() {
            var appConfiguration = SmartResolver.GetInstance<IApplicationLifecycleManager>()?.GetAppConfiguration();
            // The limit comes from the app configuration when it is available, otherwise 100000
            // characters.
            var maxSize = appConfiguration?.hhdConfiguration?.maxLogSize ?? 100000;
            if (supported && (logs?.Length ?? 0) >= maxSize) {
                supported = false;
                SmartResolver.GetInstance<UploadFileExecuter>().execute(callback);
            }
        }

        void callback() {
            logs = null;
            supported = true;
        }
    }
}
