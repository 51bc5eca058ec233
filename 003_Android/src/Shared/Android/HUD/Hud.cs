using Android.App;
using System;
using Android.Content;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.sdk.core
{
    public class Hud : Shared.IHud
    {
        HudView hudView;
        Boolean isHiding;
        Context context;

        public int SecondsForTimeOut { set; get; }

        public void Show(String title = "")
        {

            // A showing HUD is reused; Show only proceeds when none exists or a hide is still
            // pending.
            if (hudView != null && isHiding == false)
            {
                return;
            }

            context = Shared.SmartResolver.GetInstance<ITopActivity>().getTopActivity();

            // Contexts that are not an Activity show nothing, since the view is only built on an
            // activity's UI thread.
            if (context is Activity)
            {
                (context as Activity).RunOnUiThread(() =>
                {

                    if (hudView == null)
                    {
                        hudView = new HudView(context);
                    }

                    hudView?.show(title);
                });
            }

        }

        public void Hide()
        {
            if(context == null){
                return;
            }

            var activity = context as Activity;

            if(activity == null || activity.IsFinishing){ //make sure the hud does not exist after the activity is destroyed, otherwise new hudview is created and never destroyed
                hudView = null;
                context = null;
                return;
            }

            // Set before the queued hide runs, so a Show arriving in between is not skipped as
            // already visible.
            isHiding = true;

            activity?.RunOnUiThread(() =>
            {
                if (hudView == null) { //if hidden or showing was interrupted then we were left with a null reference exception, lets fix that up quick
                    return;
                }

                hudView?.hide();
                hudView = null;
                isHiding = false;
            });
        }


        public void SetTitle(String title)
        {
            if (hudView != null)
            {
                hudView.setTitle(title);
            }
        }
    }
}
