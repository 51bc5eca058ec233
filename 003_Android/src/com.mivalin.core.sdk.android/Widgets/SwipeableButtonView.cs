/*
 * A slide-to-confirm control in which the user drags a knob (slidingView) along a track. Releasing
 * the knob near the right end asks the listener whether to complete the swipe; otherwise the knob
 * snaps back. While the screen is resumed, the control is not being touched and no swipe has
 * completed, a repeating hint nudges the knob 25dp to the right and back. The flags resumed,
 * completed, isTouching and isAnimating decide whether that hint runs. onResume starts it and
 * onPause stops it. Listener calls run onSwipeStart on touch down, then onInterceptSwipeComplete,
 * followed by either onSwipeComplete or onSwipeCanceled.
 */
using Android.Annotation;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Transitions;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content;
using Shared;
using System.Threading.Tasks;
using Application = Android.App.Application;
using Color = Android.Graphics.Color;
using Thread = Java.Lang.Thread;

namespace com.mivalin.android.core.sdk
{
    public class SwipeableButtonView : LinearLayout, View.IOnTouchListener
	{
		private ViewGroup container;
		public View slidingView;
		private SmartScalableTextView swipeTextView;

		private bool allowCompleteSwipe = false;
		private bool completed = false;
		private bool resumed = false;
		private bool isTouching = false;
		private bool isAnimating = false;
		private float initialX = 0;

		private ISwipeableButtonViewListener listener;

		#region Constructors

		public SwipeableButtonView(Android.Content.Context context) : base(context)
		{
			init(context, null, -1, -1);
		}

		public SwipeableButtonView(Android.Content.Context context, IAttributeSet attrs) : base(context, attrs)
		{
			init(context, attrs, -1, -1);
		}

		public SwipeableButtonView(Android.Content.Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			init(context, attrs, defStyleAttr, -1);
		}

		[TargetApi(Value = (int)BuildVersionCodes.Lollipop)]
		public SwipeableButtonView(Android.Content.Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			init(context, attrs, defStyleAttr, defStyleRes);
		}

		#endregion Constructors
		private void init(Android.Content.Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
		{

			// The layout is inflated without attaching it. It is added to this view only in
			// OnAttachedToWindow, sized to match this view's layout parameters.
			container = (ViewGroup)Android.Views.LayoutInflater.From(context).Inflate(Resource.Layout.swipeable_button_view_layout, this, false);
			slidingView = container.FindViewById<View>(Resource.Id.swipeable_view);
			swipeTextView = container.FindViewById<SmartScalableTextView>(Resource.Id.swipe_text_view);

			SetOnTouchListener(this);
			FontsManager.Instance.overrideFont(swipeTextView, false);
		}

		protected override void OnAttachedToWindow()
		{
			base.OnAttachedToWindow();
			// Any earlier copy is removed first so the container is present exactly once for each
			// attach.
			RemoveAllViews();
			var containerLayoutParams = container.LayoutParameters;
			containerLayoutParams.Width = LayoutParameters.Width;
			containerLayoutParams.Height = LayoutParameters.Height;
			container.LayoutParameters = containerLayoutParams;
			AddView(container);
		}

		protected override void OnDetachedFromWindow()
		{
			RemoveAllViews();
			base.OnDetachedFromWindow();
		}

		public void SetListener(ISwipeableButtonViewListener listener)
		{
			this.listener = listener;
		}

		public void onResume()
		{
			resumed = true;
			completed = false;
			ResetButton();
		}

		public void onPause()
		{
			resumed = false;
		}

		private void setChecked(bool isChecked)
		{
			Activated = isChecked;
			refreshSwipeableViewColor();
		}

		private void refreshSwipeableViewColor()
		{
			// When activated, the text turns white; otherwise it uses mainColor.
			swipeTextView.SetTextColor(new Color(ContextCompat.GetColor(Context, Activated ? Android.Resource.Color.White : Resource.Color.mainColor)));

		}

		private void handleSwipeComplete()
		{
			// If there is no listener, the result is false, so the swipe is handled as canceled.
			allowCompleteSwipe = listener?.onInterceptSwipeComplete(this) ?? false;
			if (allowCompleteSwipe)
			{
				completed = true;
				listener?.onSwipeComplete(this);
			}
			else if (!completed)
			{
				ResetButton();
				listener?.onSwipeCanceled(this);
			}
		}

		public async void AnimateSwipingView()
		{
			// The isAnimating guard stops a second hint loop from starting while one is already
			// scheduled.
			if (isAnimating || !canAnimate())
			{
				return;
			}
			isAnimating = true;
			// Timeline of one cycle: wait 2700 ms, move 25dp right over 300 ms, wait 390 ms, move
			// back, wait 450 ms, then post a restart. This gives roughly 3540 ms per cycle.
			int delayDuration = 3000;
			int animationDuration = 300;
			var moveByPixels = DpiToPixelConverter.Convert(25f);

			await Task.Run(() =>
			{
				Thread.Sleep(delayDuration - animationDuration);
                // Each sleep is followed by another check, since a touch or pause may have
                // happened in the meantime. Clearing isAnimating lets the next ResetButton start
                // the loop again.
                if (!canAnimate())
                {
					isAnimating = false;
                    return;
                }

				Post(() => animate(moveByPixels, animationDuration));
				Thread.Sleep((long)(animationDuration * 1.3));

                if (!canAnimate())
                {
					isAnimating = false;
					return;
                }

				Post(() => animate(moveByPixels * -1, animationDuration));
				Thread.Sleep((long)(animationDuration * 1.5));
				Post(() =>
				{
					isAnimating = false;
					AnimateSwipingView();
				});
			});

		}

		private void animate(int moveByPixels, int duation)
		{
			if (!canAnimate())
            {
				isAnimating = false;
                return;
            }

			slidingView.Animate().SetDuration(duation).TranslationXBy(moveByPixels);
		}

		private bool canAnimate()
		{
			return !isTouching && resumed && !completed;
		}

		public bool OnTouch(View v, MotionEvent e)
		{
			switch (e.Action)
			{
				case MotionEventActions.Down:
					isTouching = true;
					listener?.onSwipeStart(this);
					return true;
				case MotionEventActions.Move:
					moveAction(e);
					return true;
				case MotionEventActions.Up:
					isTouching = false;
					if (!completed)
					{
						// Example with a track width of 600 and a knob width of 100: a release
						// with the finger past x 550 while the knob's left edge is below 550 snaps
						// the knob to x 500 and completes the swipe.
						if(e.GetX() + slidingView.MeasuredWidth / 2 > MeasuredWidth && 
							slidingView.GetX() + slidingView.MeasuredWidth / 2 < MeasuredWidth)
                        {
							slidingView.SetX(MeasuredWidth - slidingView.MeasuredWidth);
							handleSwipeComplete();
							return true;
						}

						// If an earlier intercept allowed completion, the knob is left where it is
						// instead of being reset.
						if (!allowCompleteSwipe)
						{
							ResetButton();
						}
						listener?.onSwipeCanceled(this);
						return true;
					}
					return false;
				default:
					return false;
			}
		}

		private void moveAction(MotionEvent e)
		{
			if (completed)
			{
				return;
			}
			// The knob's start position is captured on the first move, with 0 treated as not yet
			// set.
			if (initialX == 0)
			{
				initialX = slidingView.GetX();
			}

			// The knob centers under the finger only once the finger is more than half a knob past
			// the start and the knob stays inside the right edge. Example with initialX 25, knob
			// 100 and track 600: a finger at 80 does nothing, and a finger at 300 puts the knob at
			// 250.
			if (e.GetX() > initialX + slidingView.MeasuredWidth / 2 && e.GetX() + slidingView.MeasuredWidth / 2 < MeasuredWidth)
			{
				slidingView.SetX(e.GetX() - slidingView.MeasuredWidth / 2);
			}
			// The threshold is 85% of the width, which is 510 for a 600 track. A knob at 420 has
			// its right edge at 520, so it is checked. A right edge exactly on 510 changes
			// nothing.
			if (slidingView.GetX() + slidingView.MeasuredWidth > MeasuredWidth * 0.85)
			{
				setChecked(true);
			}
			else if (slidingView.GetX() + slidingView.MeasuredWidth < MeasuredWidth * 0.85)
			{
				setChecked(false);
			}

			// Dragging the finger back to within half a knob width of the left edge resets the
			// knob.
			if (e.GetX() < slidingView.MeasuredWidth / 2 && slidingView.GetX() > 0)
			{
				ResetButton();
			}
		}

		private void ResetButton()
		{
			var movePixels = DpiToPixelConverter.Convert(25f);
			// The resting position is 25dp from the left, which is the same distance the hint
			// moves the knob.
			slidingView.SetX(movePixels);
			setChecked(false);
			AnimateSwipingView();
		}
	}
}
