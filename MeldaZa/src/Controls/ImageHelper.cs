using ImageMagick;
using System;
using System.IO;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace MeldaZa.Controls
{
    public static class ImageHelper
    {
        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string file, int mode);

        /// <summary>
        /// Under Mono on Linux the Magick native library carries its own GLib. Opened with
        /// RTLD_NOW | RTLD_DEEPBIND before Magick.NET asks for it, it binds to that copy instead of
        /// the system GLib that System.Drawing has already loaded, which would abort the process.
        /// </summary>
        static ImageHelper()
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix)
                return;
            // The handles are never released, so these libraries stay loaded for the life of the
            // process.
            foreach (string native in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "libMagick.Native-*.so"))
                dlopen(native, 2 | 8);
        }

        /// <summary>
        /// Re-encodes the download to PNG through Magick, so formats System.Drawing cannot read
        /// still load. Any failure, including the download itself, falls back to a raw download.
        /// The caller owns the returned Image.
        /// </summary>
        public static async Task<System.Drawing.Image> GetImageFromUrlAsync(string url)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    byte[] imageBytes = await client.GetByteArrayAsync(url);
                    using (var image = new MagickImage(imageBytes))
                    {
                        using (var stream = new MemoryStream())
                        {
                            image.Format = MagickFormat.Png;

                            image.Write(stream);

                            // Convert to .NET system drawing image, read from a copy that stays
                            // open for the image's life, since this stream is closed on return
                            return System.Drawing.Image.FromStream(new MemoryStream(stream.ToArray()));
                        }                        
                    }                    
                }

            }
            catch (Exception)
            {
                // This fetches the URL a second time. If that also fails, the result is null.
                return GetImageFromUrl_Raw(url);
            }
        }


        /// <summary>
        /// Returns null instead of throwing on any failure. The returned Image keeps its
        /// MemoryStream, which is never disposed here.
        /// </summary>
        public static System.Drawing.Image GetImageFromUrl_Raw(string url)
        {
            try
            {
                using (System.Net.WebResponse webResponse = System.Net.WebRequest.Create(url).GetResponse())
                {
                    using (Stream responseStream = webResponse.GetResponseStream())
                    {
                        // Copied into a stream that stays open for the image's life, since the
                        // response closes on return
                        MemoryStream imageStream = new MemoryStream();
                        responseStream.CopyTo(imageStream);
                        return System.Drawing.Image.FromStream(imageStream);
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        
    }
}
