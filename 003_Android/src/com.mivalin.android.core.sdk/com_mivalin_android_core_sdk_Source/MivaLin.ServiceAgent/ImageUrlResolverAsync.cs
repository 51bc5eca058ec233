/*
 * Resolves product image URLs asynchronously and caches item URLs under a key that subclasses
 * derive from the product. For an item, a null key yields "", a cached key yields the stored URL,
 * and a key whose fetch is already running yields null at once. Otherwise the key is marked as in
 * flight, the URL is fetched through an action handler and adjusted by manipulateUrl, and a
 * non-empty result is cached before the mark is cleared. Shopping bags go to the base resolver,
 * and other product types never get a completion call.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared;

namespace MivaLin.ServiceAgent
{
    public abstract class ImageUrlResolverAsync : ImageUrlResolver
    {
        /// <summary>
        /// Maps item key to adjusted URL; only non-empty URLs are stored, and nothing here removes
        /// entries.
        /// </summary>
        private Dictionary <string, string> imagesUrls;
        /// <summary>
        /// Keys whose fetch is running, always accessed under a lock on this list.
        /// </summary>
        private List <string> fatchingImageUrls;

        public ImageUrlResolverAsync() : base()
        {
            imagesUrls = new Dictionary <string, string> ();
            fatchingImageUrls = new List <string> ();
        }

        /// <summary>
        /// Supplies the cache key; returning null makes GetImageURL complete with "" and skip the
        /// fetch.
        /// </summary>
        protected abstract string getItemParam(IProductParamsProvider productParamsProvider);

        /// <inheritdoc />
        public override async void GetImageURL(IProductParamsProvider productParamsProvider,
                                               Action < string > completion)
        {
            switch (productParamsProvider.productType)
            {
                case ProductType.Item:
                    string itemParam = getItemParam(productParamsProvider);
                    if (itemParam == null)
                    {
                        completion("");
                        return;
                    }

                    if (imagesUrls.ContainsKey(itemParam))
                    {
                        completion(imagesUrls[itemParam]);
                        return;
                    }

                    // Checking and adding under one lock means only the first caller for a key
                    // starts a fetch; a concurrent caller for the same key gets null instead of
                    // waiting.
                    lock (fatchingImageUrls)
                    {
                        if (fatchingImageUrls.Contains(itemParam))
                        {
                            completion(null);
                            return;
                        }
                        fatchingImageUrls.Add(itemParam);
                    }

                    string url = await executeActionHandlerAsync(productParamsProvider);
                    url = manipulateUrl(url);
                    // Dictionary.Add throws on a duplicate key, hence the check; a null or empty
                    // URL is not cached, so the next request for that key fetches again.
                    if (!imagesUrls.ContainsKey(itemParam) && !String.IsNullOrEmpty(url))
                    {
                        imagesUrls.Add(itemParam, url);
                    }

                    lock (fatchingImageUrls)
                    {
                        // The mark is cleared only after caching, so the next request for this key
                        // finds the cached URL.
                        fatchingImageUrls.Remove(itemParam);
                    }

                    completion(url);
                    break;
                case ProductType.ShoppingBag:
                    base.GetImageURL(productParamsProvider, completion);
                    break;
                // No completion call here, so a caller waiting on another product type is never
                // answered.
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Recomputes the key through getItemParam and passes it to a resolved action handler.
        /// </summary>
        protected virtual async Task <string> executeActionHandlerAsync( IProductParamsProvider productParamsProvider)
        {
            var itemId                    = getItemParam(productParamsProvider);
            var getItemImageUrlAH         = SmartResolver.GetInstance < IGetItemImageUrlActionHandler>();
            getItemImageUrlAH.Initialize(itemId);
            return await getItemImageUrlAH.ExecuteAsync();
        }

        /// <summary>
        /// Adjusts the url returned by the API.
        /// </summary>
        /// <param name="url">the original url returned by the API</param>
        /// <returns>the manipulated url</returns>
        protected abstract string manipulateUrl(string url);
    }
}
