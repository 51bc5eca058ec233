/*
 * Shows a non-cancelable dialog from view_toast_feedback_sent that dismisses itself about one
 * second after onCreateDialog runs, and then invokes the callback given to Show. AlertDialogBase
 * calls the hooks: onInflateView stores the text view that onCreateDialog later restyles.
 */
using Shared;
using com.mivalin.android.core.sdk;
using Android.Views;
using System.Threading.Tasks;
using System;

namespace com.mivalin.android.core
{
	public class FeedbackSentToastView : AlertDialogBase
	{
		SmartTextView textView;
		Action callback;
		public void Show(Action callback)
		{
			this.callback = callback;
			Show();
		}

		protected override bool cancelable()
		{
			return false;
		}

		protected override int getViewResourceId()
		{
			return Resource.Layout.view_toast_feedback_sent;
		}

		protected override void onCreateDialog(Android.App.AlertDialog dialog)
		{
			FontsManager.Instance.overrideFont(textView, true);
			dialog.SetOnDismissListener(new DialogOnDismissListener(callback));
			// Dismiss is called from a thread-pool continuation, and the dismiss listener then
			// runs the stored callback.
			Task.Delay(1000).ContinueWith((t) =>
			{
				dialog.Dismiss();
			});
		}

		protected override void onInflateView(View view)
		{
			textView = view.FindViewById<SmartTextView>(Resource.Id.feedbackSentTextView);
		}
	}
}
