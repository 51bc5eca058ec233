/*
 * A lazily created singleton that keeps registered activities in first-in, first-out order.
 * finishAllActivities finishes and removes every queued activity except the last one queued.
 */
using System.Collections.Generic;
using Shared;

namespace com.mivalin.android.core.sdk.Devices
{
    public class ActivityStackManager
    {
        private static ActivityStackManager _instance = null;
        public static ActivityStackManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ActivityStackManager();
                }
                return _instance;
            }
        }

        private Queue<Android.App.Activity> activities = new Queue<Android.App.Activity>();
        private ActivityStackManager()
        {
        }

        public void addActivity(Android.App.Activity activity) {
            activities.Enqueue(activity);
        }

        public void finishAllActivities()
        {
            var size = activities.Count;
            // The loop runs Count - 1 times, so the most recently queued activity stays
            // unfinished. For example, with 3 queued, the first two are finished and one remains;
            // an empty queue gives -1 and nothing runs.
            for (int i = 0; i < size -1; i++)
            {
                var activity =  activities.Dequeue();
                activity.Finish();
            }
        }
    }
}
