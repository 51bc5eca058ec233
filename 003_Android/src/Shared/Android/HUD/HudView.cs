/*
 * A full-screen overlay with an optional title and a progress spinner, added to an Activity's
 * content on show and faded out and removed on hide. The constructor inflates the layout and looks
 * up the child views that every later call uses. show attaches the view only when it has no parent
 * and fades the background in. hide fades it out and detaches it in the animation's completion
 * callback. Setters return the view for chaining, and the context must be an Activity for show and
 * the fades to work.
 */
using System;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.Constraints;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.sdk.core
{

    public class HudView : RelativeLayout, View.IOnClickListener
    {

        TextView titleTextView;
        ConstraintLayout container;
        ProgressBar progressBar;
        LinearLayout hudBackground;
        /// <summary>
        /// Fade duration in milliseconds, used by both show and hide.
        /// </summary>
        long animationSpeed = 200;
        int hudColor;
        Context context;

        public HudView(Context context) : base(context)
        {
            this.context = context;
            initialize(context);
        }

        void initialize(Context context)
        {
            Inflate(context, Resource.Layout.hud_layout, this);
            titleTextView = FindViewById<TextView>(Resource.Id.hud_title);
            container = FindViewById<ConstraintLayout>(Resource.Id.hud_container);
            progressBar = FindViewById<ProgressBar>(Resource.Id.hud_progressBar);
            hudBackground = FindViewById<LinearLayout>(Resource.Id.hud_background);


            titleTextView.Visibility = (String.IsNullOrEmpty(titleTextView.Text)) ? ViewStates.Gone : ViewStates.Visible;
            // With a click listener set, the container consumes taps, and OnClick does nothing, so
            // touches on the overlay do not reach views beneath it.
            container.SetOnClickListener(this);
        }

        public HudView setProgressBarColor(int colorId)
        {
            hudColor = colorId;
            // The int is passed to new Color as a packed ARGB value, not looked up as a resource.
            progressBar.IndeterminateDrawable.SetColorFilter(new Color(hudColor), PorterDuff.Mode.SrcIn);
            return this;
        }

        public HudView setProgressBarColor(String colorHex)
        {
            // ParseColor accepts strings such as "#RRGGBB" or "#AARRGGBB" and throws on any other
            // format.
            progressBar.IndeterminateDrawable.SetColorFilter(Color.ParseColor(colorHex), PorterDuff.Mode.SrcIn);
            return this;
        }

        void animateViewShow(Boolean show, Action completion)
        {
            // Setting the starting alpha first means a show always fades from 0 to 1 and a hide
            // from 1 to 0, even after an interrupted fade.
            hudBackground.Alpha = (show) ? 0 : 1;

            (context as Activity).RunOnUiThread(() =>
            {
                // The listener invokes completion only once the fade finishes, which lets hide
                // remove the view after it is fully transparent.
                hudBackground.Animate().SetDuration(animationSpeed).Alpha((show) ? 1 : 0).SetListener(new AnimatorListener((Animator animator) =>
                {
                    completion?.Invoke();
                }));
            });

        }

        public void setTitle(String title)
        {
            titleTextView.Visibility = (String.IsNullOrEmpty(title)) ? ViewStates.Gone : ViewStates.Visible;
            titleTextView.Text = title;
        }

        //public function for other classes to call to show the hud
        public void show(String title = "")
        {

            // An already attached overlay returns at once, because Android throws when a view with
            // a parent is added again; the title is left unchanged in that case.
            if (Parent != null)
            {
                return;
            }

            // MatchParent in both directions makes the overlay cover the whole content area.
            ViewGroup.LayoutParams layout = new ViewGroup.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);

            (context as Activity).AddContentView(this, layout);

            titleTextView.Visibility = (String.IsNullOrEmpty(title)) ? ViewStates.Gone : ViewStates.Visible;
            titleTextView.Text = title;

            //show the view
            animateViewShow(true, null);
        }

        //public function for other classes to call to hide the hud
        public void hide()
        {
            //hide the view
            animateViewShow(false, () =>
            {

                //remove from view
                if (this.Parent == null)
                {
                    // Covers a hide when the view was never shown or has already been removed.
                    return;
                }

                (Parent as ViewGroup)?.RemoveView(this);
            });

        }

        public HudView setAnimationSpeed(long speed)
        {
            // Negative speeds are ignored and the previous value is kept; a speed of 0 makes the
            // fades instant.
            if (speed >= 0)
            {
                animationSpeed = speed;
            }
            return this;
        }

        public void OnClick(View v)
        {
        }
    }
}
