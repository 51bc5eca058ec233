/*
 * Gives image URLs for a product through a completion callback, or directly for an image name.
 */
using System;

namespace Shared
{
    public interface IImageURLResolver
    {
        void GetImageURL(IProductParamsProvider productParamsProvider, Action<String> completion);

        String GetImageURL(String imageName);
    }
}
