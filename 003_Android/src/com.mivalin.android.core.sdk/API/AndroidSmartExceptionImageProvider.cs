/*
 * Picks the drawable to show beside a SmartException. It returns nothing when the inherited check
 * says no image, a code-specific drawable when an override applies, and otherwise a generic icon
 * chosen by the exception level.
 */
using System;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using com.mivalin.android.core.sdk.API;
using Shared;
using Shared.MivaLin.Popups;

namespace com.mivalin.android.core.sdk
{
    public class AndroidSmartExceptionImageProvider : SmartExceptionImage, IAndroidSmartExceptionImageProvider
    {
        public virtual Drawable getImageByException(SmartException exception)
        {
            // Checked first, so a suppressed code never triggers a resource lookup.
            if (!shouldShowImage(exception.code))
            {
                return null;
            }
            if (!shouldOverrideExceptionImage(exception.code))
            {
                return handleDialogType(exception.level);
            }

            // For code 404 the name is exception_404_ic; GetIdentifier returns 0 when no drawable
            // with that name exists in the app package.
            string drawableName = string.Format("exception_{0}_ic", exception.code);
            int drawableId = Android.App.Application.Context.Resources.GetIdentifier(drawableName, "drawable", Android.App.Application.Context.PackageName);

            try
            {
                return ContextCompat.GetDrawable(Android.App.Application.Context, drawableId);
            }
            catch (Exception)
            {
                // A missing or unloadable drawable falls back to the level icon instead of
                // failing.
                return handleDialogType(exception.level);
            }
        }

        /// <summary>
        /// Maps Error, Info, Warning and Approve to bundled dialog drawables.
        /// </summary>
        protected Drawable handleDialogType(ExceptionLevel type)
        {
            var drawable = 0;
            switch (type)
            {
                case ExceptionLevel.Error:
                    drawable = Resource.Drawable.dialog_error;
                    break;
                case ExceptionLevel.Info:
                    drawable = Resource.Drawable.info;
                    break;
                case ExceptionLevel.Warning:
                    drawable = Resource.Drawable.warning;
                    break;
                case ExceptionLevel.Approve:
                    drawable = Resource.Drawable.ok_cancel;
                    break;
            }
            return ContextCompat.GetDrawable(Android.App.Application.Context, drawable);
        }
    }
}
