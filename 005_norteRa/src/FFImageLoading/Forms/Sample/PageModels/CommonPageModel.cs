using System;
using DLToolkit.PageFactory;

namespace FFImageLoading.Forms.Sample.PageModels
{
    public class CommonPageModel : BasePageModel
    {
        public CommonPageModel()
        {
        }

        /// <summary>
        /// Gets the random image URL.
        /// </summary>
        /// <returns>The random image URL.</returns>
        /// <param name="width">Width.</param>
        /// <param name="height">Height.</param>
        public string GetRandomImageUrl(int width = 600, int height = 600)
        {
            // A new hex GUID as the file name makes every returned URL distinct; {1} and {2} take
            // width and height.
            return string.Format(
                "http://loremflickr.com/{1}/{2}/nature?filename={0}.jpg",
                Guid.NewGuid().ToString("N"),
                width,
                height);
        }
    }
}
