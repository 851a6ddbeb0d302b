/*
 * Stores images in the process-wide default MemoryCache with an absolute expiry, so entries share
 * that cache with its other users and drop out once their time passes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Caching;

namespace MeldaZa.Controls
{
    internal class ImageCacher
    {
        private static MemoryCache _imageCache = MemoryCache.Default;

        public static Image GetImageFromCache(string key)
        {
            // Returns null when the key is missing, has expired or holds something other than an
            // Image.
            return _imageCache.Get(key) as Image;
        }

        /// <summary>
        /// Null images are skipped and every exception from Set is swallowed, so callers never see
        /// a failure.
        /// </summary>
        public static void CacheImage(string key, Image image, DateTimeOffset absoluteExpiration)
        {
            try
            {
                if (image != null)
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = absoluteExpiration };
                    _imageCache.Set(key, image, policy);
                }

            }
            catch
            {

            }
        }

        public static void RemoveImageFromCache(string key)
        {
            _imageCache.Remove(key);
        }
    }
}
