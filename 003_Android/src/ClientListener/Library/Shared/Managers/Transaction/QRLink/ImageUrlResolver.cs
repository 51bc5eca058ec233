/*
 * Builds product image URLs from a bucket prefix supplied by subclasses. Items use the scanned
 * barcode, or the stored barcode when nothing was scanned, followed by ".png". Shopping bags use
 * the icon name as is. The URL is delivered through a completion callback.
 */
using System;

namespace Shared
{
	public abstract class ImageUrlResolver : IImageURLResolver
	{
		protected abstract String getBucketUrl (ProductType productType);

		public virtual void GetImageURL (IProductParamsProvider productParamsProvider, Action<String> completion) {
			String imageName = "";
			String imageUrl = "";
			switch (productParamsProvider.productType) {
			case ProductType.Item:
                    imageName = productParamsProvider.getScannedBarcode() != null ? productParamsProvider.getScannedBarcode() : productParamsProvider.getBarcode();
                    imageUrl = getBucketUrl (productParamsProvider.productType) + imageName + ".png";
				break;
			case ProductType.ShoppingBag:
				imageName = productParamsProvider.getIconName ();
				imageUrl = getBucketUrl (productParamsProvider.productType) + imageName;
				break;
			default:
				break;
			}
			// Reports null when the URL is just the image name plus ".png", which happens for an
			// item whose bucket prefix is empty. Unhandled product types reach completion with an
			// empty string instead.
			if (imageUrl == imageName + ".png") {
				completion (null);
				return;
			}
			completion (imageUrl);
		}

		/// <summary>
		/// Always builds an item-style URL from a bare image name, using the Item bucket.
		/// </summary>
		public String GetImageURL (String imageName)
		{
			return getBucketUrl (ProductType.Item) + imageName + ".png";
		}

		/// <summary>
		/// Shared Google Cloud Storage host prefix that subclasses can build bucket URLs from.
		/// </summary>
		protected String getGoogleStorageBucketPrefix(){
			return "https://storage.googleapis.com/";
		}
	}
}
