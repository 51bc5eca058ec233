/*
 * Shows a non-cancelable prompt with a spinning icon while an order is recalculated or resent; the
 * constructor flag picks the message key. show inflates the view and starts the animation on the
 * calling thread, then builds and shows the dialog on the UI thread. hide can be called from
 * another thread. dialogLock guards isHidden together with showing and dismissing, so a hide that
 * arrives before the posted UI work runs stops the dialog from appearing.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Shared;
using Android.Views.Animations;

namespace com.mivalin.android.core
{
	public class RecalculatePromptView : IRecalculatePrompt
	{
		private AlertDialog dialog;
		private bool isResendingOrder;
		private readonly object dialogLock = new object();
		/// <summary>
		/// Set by hide and cleared at the start of show; it is read under the lock inside the
		/// posted UI block.
		/// </summary>
		private bool isHidden;

		public RecalculatePromptView(bool isResendingOrder)
		{
			this.isResendingOrder = isResendingOrder;
		}

		public void show()
		{
			lock (dialogLock)
			{
				// Cleared so an earlier hide doesn't suppress this new show.
				isHidden = false;
			}
			var act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
			var contentView = act.LayoutInflater.Inflate(Resource.Layout.view_toast_recalculated, null);

			var messageTextView = contentView.FindViewById<SmartTextView>(Resource.Id.recalculating_textView);
			var iconImageView = contentView.FindViewById<ImageView>(Resource.Id.recalculating_icon);

			if (isResendingOrder)
				messageTextView.Key = "recalculating_resending_order";
			else
				messageTextView.Key = "recalculating_prompt_text";

			animateIcon(iconImageView);

			act.RunOnUiThread(() =>
			{
				dialog = VersionCheck.GetBuilder(act);
				dialog.SetCanceledOnTouchOutside(false);

				dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
				contentView.LayoutDirection = Android.Views.LayoutDirection.Locale;
				dialog.SetView(contentView);

				lock (dialogLock)
				{
					// If hide ran after show posted this block, the dialog is built but not shown.
					if (!act.IsFinishing && !isHidden)
					{
						dialog.Show();
					}
				}
			});
		}

		public void hide()
		{
			lock (dialogLock)
			{
				isHidden = true;
				// dialog is null if show's UI block hasn't run yet; in that case isHidden alone
				// prevents the later show.
				dialog?.Dismiss();
			}
		}

		private void animateIcon(ImageView icon)
		{
			// Rotates from 1080 to 0 degrees around the icon's center, which is three
			// counter-clockwise turns per cycle. With a 1000 ms duration and 1000 repeats, the
			// spin lasts about 1001 seconds.
			RotateAnimation rotateAnimation = new RotateAnimation(1080, 0, Dimension.RelativeToSelf, 0.5f,
					Dimension.RelativeToSelf, 0.5f);

			rotateAnimation.Duration = 1000;
			rotateAnimation.Interpolator = new LinearInterpolator();
			rotateAnimation.RepeatCount = 1000;

			icon.StartAnimation(rotateAnimation);
		}
	}
}
