using System;
using Android.App;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core.sdk;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using Shared;
using Android.Text;
using Android.Content.Res;
using Android.Graphics;
using com.mivalin.android.core.sdk.API;

namespace com.mivalin.android.core
{
    public class AlertView
    {
        public void Show(SmartException exception, string messageParam, Action onDismiss, Action<Action> innerAction)
        {
            var act = SmartResolver.GetInstance<ITopActivity>().getTopActivity();
            View contentView = act.LayoutInflater.Inflate(Resource.Layout.customAlertDialogNew, null);
            SmartButton okBtn = contentView.FindViewById<SmartButton>(Resource.Id.dialogOkButton);
            SmartDescriptionedTextView errorCodeTV = contentView.FindViewById<SmartDescriptionedTextView>(Resource.Id.dialogErrorCodeTV);
            ImageView dialogIV = contentView.FindViewById<ImageView>(Resource.Id.dialogImageView);
            TextView titleTV = contentView.FindViewById<TextView>(Resource.Id.titleTextView);
            TextView descriptionTV = contentView.FindViewById<TextView>(Resource.Id.descriptionTextView);

            string errorCodeHTML = $"{LanguageUtils.LocalizedString("errorCode")} <b>{exception.code}</b>";
            titleTV.Text = exception.message;
            errorCodeTV.TextFormatted = Html.FromHtml(errorCodeHTML);
            descriptionTV.Text = exception.description;

            // override param display
            if (messageParam != null)
                descriptionTV.Text = string.Format(descriptionTV.Text, messageParam);

            // set dialog color
            handleDialogType(okBtn, exception.level, errorCodeTV);

            IAndroidSmartExceptionImageProvider smartExceptionImagesProvider = SmartResolver.GetInstance<IAndroidSmartExceptionImageProvider>();
            if (smartExceptionImagesProvider.shouldShowImage(exception.code))
            {
                Android.Graphics.Drawables.Drawable exceptionImage = smartExceptionImagesProvider.getImageByException(exception);
                if (exceptionImage != null)
                    dialogIV.SetImageDrawable(exceptionImage);
            }
            else
            {
                dialogIV.Visibility = ViewStates.Gone;
            }

            IConfigurationFlag configurationFlag = SmartResolver.GetInstance<IConfigurationFlag>();
            if (!configurationFlag.shouldShowErrorCode())
            {
                errorCodeTV.Visibility = ViewStates.Invisible;

                dialogIV.SetOnClickListener(new OnClickListener(() =>
                {
                    errorCodeTV.Visibility = (errorCodeTV.Visibility == ViewStates.Visible) ? ViewStates.Invisible : ViewStates.Visible;
                }));
            }

            act.RunOnUiThread(() =>
            {
                Android.App.AlertDialog dialog = com.mivalin.android.core.sdk.VersionCheck.GetBuilder(act);
                dialog.SetOnDismissListener(new DialogOnDismissListener(onDismiss));
                dialog.SetCanceledOnTouchOutside(false);
                okBtn.SetOnClickListener(new OnClickListener(() => dialog.Dismiss()));
                dialog.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));
                dialog.SetView(contentView);
                if (!act.IsFinishing)
                    dialog.Show();
            });
        }

        private void handleDialogType(SmartButton okBtn, ExceptionLevel type, TextView errorCodeTV)
        {
            int btnColor = 0;
            switch (type)
            {
                case ExceptionLevel.Error:
                    btnColor = Resource.Drawable.CustomUserDialogErrorButtonBackground;
                    break;
                case ExceptionLevel.Info:
                    btnColor = Resource.Drawable.CustomUserDialogInfoButtonBackground;
                    errorCodeTV.Visibility = ViewStates.Gone;
                    break;
                case ExceptionLevel.Warning:
                    btnColor = Resource.Drawable.CustomUserDialogWarningButtonBackground;
                    break;
            }

            okBtn.SetBackgroundResource(btnColor);
        }

        /// <summary>
        /// If a text doesn't exist, hide it (so that it won't take any space)
        /// </summary>
        private void HideTextViewIfNecessary(TextView[] textViews)
        {
            foreach (TextView textView in textViews)
            {
                if (String.IsNullOrEmpty(textView.Text))
                    textView.Visibility = ViewStates.Gone;
            }
        }

    }
}
