/*
 * Shows a password prompt built from the fields of an exception. Its message becomes the title,
 * its description a hint line, and its texts label the two buttons. OK records the typed password
 * and cancel records an empty one; both then dismiss. The dismiss listener reports the recorded
 * pair to the completion handler. When the dialog is shown, the field takes focus and the soft
 * keyboard opens.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Shared;
using com.mivalin.android.core.sdk;

namespace com.mivalin.android.core
{
	public class PasswordPromptView
	{
		public void Show(SmartException exception, Action<bool,string> completionHandler)
		{
			Activity act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
			int contentViewId = Resource.Layout.customUserDialogPassword;
			View contentView = act.LayoutInflater.Inflate(contentViewId, null);

			TextView promptTextView = contentView.FindViewById<TextView>(Resource.Id.titleTextView);
			promptTextView.SetText(exception.message, TextView.BufferType.Spannable);
			TextView invalidPasswordTextView = contentView.FindViewById<TextView>(Resource.Id.invalidPasswordTextView);
            invalidPasswordTextView.Text = exception.description;
			SmartButton okBtn = contentView.FindViewById<SmartButton>(Resource.Id.dialogOkButton);
			okBtn.Text = exception.okText;
			EditText passwordEditText = contentView.FindViewById<EditText>(Resource.Id.passwordEditText);

			act.RunOnUiThread(() =>
			{
				AlertDialog dialog = VersionCheck.GetBuilder(act);
				// These locals are shared between the button handlers and the dismiss listener,
				// and they are reset after each report.
				var didConfirm = false;
				string pass = "";

				dialog.SetOnDismissListener(new DialogOnDismissListener(() =>
				{
					completionHandler?.Invoke(didConfirm, pass);
					pass = "";
					didConfirm = false;
				}));

				okBtn.SetOnClickListener(new OnClickListener(() =>
				{
					didConfirm = true;
					pass = passwordEditText.Text;
					dialog.Dismiss();
				}));

				SmartButton cancelBtn = contentView.FindViewById<SmartButton>(Resource.Id.dialogCnacelButton);
				cancelBtn.Text = exception.cancelText;

				cancelBtn.SetOnClickListener(new OnClickListener(() =>
				{
					didConfirm = false;
					pass = "";
					dialog.Dismiss();
				}));

				// Touches outside the dialog do not dismiss it.
				dialog.SetCanceledOnTouchOutside(false);
				dialog.SetView(contentView);
				contentView.LayoutDirection = LayoutDirection.Locale;

				// An empty description hides its line entirely instead of leaving a blank gap.
				HideTextViewIfNecessary(new TextView[] { invalidPasswordTextView });

				dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
				dialog.SetOnShowListener(new DialogOnShowListener(() =>
				{
					// Runs from the show listener so the field is on screen when it takes focus
					// and the keyboard is requested.
					act.RunOnUiThread(() =>
					{
						passwordEditText.RequestFocus();
						act.GetSystemService(Context.InputMethodService);
						var imm = (InputMethodManager)act.GetSystemService(Context.InputMethodService);
						imm.ShowSoftInput(passwordEditText, ShowFlags.Implicit);
					});
				}));
				
				if (!act.IsFinishing)
				{
					dialog.Show();
				}
			});
		}

		void HideTextViewIfNecessary(TextView[] textViews)
		{
			foreach (var textView in textViews)
			{
				if(string.IsNullOrEmpty(textView.Text)) 
				{
					textView.Visibility = ViewStates.Gone;
				}
			}
		}
	}
}
