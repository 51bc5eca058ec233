/*
 * Loads images into an ImageView with Glide, resolving their URLs through the IImageURLResolver
 * from SmartResolver. Each public entry point first clears any Glide request on the view, then
 * starts the new load. The private associate shows the placeholder drawable directly when the URL
 * is null or empty. Otherwise it uses that same drawable as the Glide placeholder and error image.
 */
#region

using System;
using Shared;
using Android.Support.V4.Content;
using Android.Widget;
using Com.Bumptech.Glide;
using Com.Bumptech.Glide.Request;

#endregion

namespace com.mivalin.android.core.sdk
{
    public class ImageViewItemAssociator
    {
        public void associate(ImageView imageView, IProductParamsProvider productParamsProvider,
            int? placeHolderImage = null)
        {
            // The URL arrives through a callback. The view is cleared and loaded only when that
            // callback runs.
            var resolver = SmartResolver.GetInstance<IImageURLResolver>();
            resolver.GetImageURL(productParamsProvider,
                (url) =>
                {
                    // Clearing first cancels an earlier Glide request for this view, so that
                    // request cannot land after the new one.
                    disassociate(imageView);
                    associate(imageView, url, placeHolderImage);
                });
        }

        public void associateByImageName(ImageView imageView, String imageName)
        {
            var resolver = SmartResolver.GetInstance<IImageURLResolver>();
            // If no resolver is registered or it returns null, the view is left unchanged.
            var imageURL = resolver?.GetImageURL(imageName);
            if (imageURL == null) return;
            disassociate(imageView);
            associate(imageView, imageURL);
        }
        
        public void disassociate(ImageView imageView)
        {
            // Glide is keyed to the application context, so requests follow the application
            // lifecycle rather than an activity's.
            Glide.With(imageView.Context.ApplicationContext).Clear(imageView);
        }

        private void associate(ImageView imageView, string url, int? placeHolderImage = null)
        {
            // With no placeholder given, image_missing2 is used for the empty, loading and failed
            // cases.
            var missingResource = placeHolderImage ?? Resource.Drawable.image_missing2;
            if (string.IsNullOrEmpty(url))
            {
                imageView.SetImageDrawable(
                    ContextCompat.GetDrawable(imageView.Context.ApplicationContext, missingResource));
                return;
            }

            SmartLogger.info(GetType().Name, "Reached to url - " + url);
            Glide.With(imageView.Context.ApplicationContext)
                .Load(url)
                .Apply(new RequestOptions()
                    .Placeholder(missingResource)
                    .Error(missingResource)
                    .FitCenter())
                .Into(imageView);
        }
    }
}
