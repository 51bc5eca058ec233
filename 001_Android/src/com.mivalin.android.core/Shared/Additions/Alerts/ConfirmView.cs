/*
 * Shows a confirm dialog built from a SmartException's message, description, optional image and
 * button texts, and reports the outcome as a bool to completionHandler. setupButtons decides which
 * layout button acts as OK, using the overridable shouldReverseButtonOrder. Both buttons only set
 * didConfirm and dismiss. The dismiss listener is the single place that reports the result, so any
 * other dismissal reports false. The okBtn and cancelBtn fields are reassigned on every Show.
 */
using Shared;
using Android.Widget;
using System;
using Android.Content;
using Android.Views;
using Android.Graphics.Drawables;
using Android.Graphics;
using com.mivalin.android.core.sdk;
using Shared.MivaLin.Popups;
using com.mivalin.android.core.sdk.API;

namespace com.mivalin.android.core
{
	public class ConfirmView
	{
		private SmartButton okBtn;
		private SmartButton cancelBtn;

		public void Show(SmartException exception, string messageParam, Action<bool> completionHandler, bool shouldHideCancel)
		{
			var act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
			// Returning here means completionHandler is never called.
			if (act == null || act.IsFinishing) return;
			var contentView = act.LayoutInflater.Inflate(Resource.Layout.customUserDialogOkCancel, null);

			var title = contentView.FindViewById<TextView>(Resource.Id.titleTextView);
			title.SetText(exception.message, TextView.BufferType.Spannable);

			var description = contentView.FindViewById<TextView>(Resource.Id.descriptionTextView);
			description.SetText(exception.description, TextView.BufferType.Spannable);

			if (messageParam != null)
			{
				// The description acts as a format string: "Item {0} missing" with "42" becomes
				// "Item 42 missing".
				string message = string.Format(description.Text, messageParam);
				description.SetText(message, TextView.BufferType.Spannable);
			}

			var imageView = contentView.FindViewById<ImageView>(Resource.Id.dialogImageView);
			var provider = SmartResolver.GetInstance<IAndroidSmartExceptionImageProvider>();
			// When the provider accepts the code but returns no image, the view stays visible with
			// whatever the layout gives it.
			if (provider.shouldShowImage(exception.code))
			{
				var image = provider.getImageByException(exception);
				if (image != null)
				{
					imageView.SetImageDrawable(image);
				}
			}
			else
			{
				imageView.Visibility = ViewStates.Gone;
			}
			// This must run before okBtn is used, because it assigns both button fields.
			setupButtons(contentView);
			okBtn.Text = exception.okText;
			act.RunOnUiThread(() =>
			{
				var dialog = VersionCheck.GetBuilder(act);

				// This captured local is shared by both click handlers and the dismiss listener,
				// and it is reset after each report.
				var didConfirm = false;
				dialog.SetOnDismissListener(new DialogOnDismissListener(() =>
				{
					completionHandler?.Invoke(didConfirm);
					didConfirm = false;
				}));

				okBtn.SetOnClickListener(new OnClickListener(() =>
				{
					didConfirm = true;
					dialog.Dismiss();
				}));

				cancelBtn.Text = exception.cancelText;
				cancelBtn.SetOnClickListener(new OnClickListener(() =>
				{
					didConfirm = false;
					dialog.Dismiss();
				}));
				if (shouldHideCancel) { cancelBtn.Visibility = ViewStates.Gone; }
				dialog.SetCanceledOnTouchOutside(false);
				dialog.SetView(contentView);
				contentView.LayoutDirection = Android.Views.LayoutDirection.Locale;
				// This runs after formatting, so the description hides only if its final text is
				// empty.
				HideTextViewIfNecessary(new TextView[]
				{
					description,
				});


				dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
				if (!act.IsFinishing)
				{
					dialog.Show();
				}
			});
		}

		/// <summary>
		/// Subclasses return true to swap the roles of the two layout buttons.
		/// </summary>
		protected virtual bool shouldReverseButtonOrder()
		{
			return false;
		}

		void setupButtons(View contentView)
		{
			if (shouldReverseButtonOrder())
			{
				// In reversed mode, the button with the cancel id takes the OK role and the
				// reverse.
				okBtn = contentView.FindViewById<SmartButton>(Resource.Id.dialogCnacelButton);
				cancelBtn = contentView.FindViewById<SmartButton>(Resource.Id.dialogOkButton);
			}
			else
			{
                okBtn = contentView.FindViewById<SmartButton>(Resource.Id.dialogOkButton);
                cancelBtn = contentView.FindViewById<SmartButton>(Resource.Id.dialogCnacelButton);
            }
		}
	
		void HideTextViewIfNecessary(TextView[] textViews)
		{
			foreach (TextView tv in textViews)
			{
				if (string.IsNullOrEmpty(tv.Text)) 
				{
					tv.Visibility = ViewStates.Gone; 
				}
			}
		}
	}
}
