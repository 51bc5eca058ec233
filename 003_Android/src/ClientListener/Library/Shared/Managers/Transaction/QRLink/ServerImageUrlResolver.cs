using System;

namespace Shared
{
	public class ServerImageUrlResolver : ImageUrlResolver
	{
		// The item and bag pictures are served by the server the app is connected to.
		protected override String getBucketUrl (ProductType productType) {
			var serverIp = SmartResolver.GetInstance<IApplicationLifecycleManager> ().GetServerIp ();
			return serverIp + (productType == ProductType.ShoppingBag ? "/images/bags/" : "/images/items/");
		}
	}
}
