/*
 * Loads an image embedded in the executing assembly, re-encodes it as PNG in memory and decodes it
 * into a frozen WPF BitmapImage. The path must be the full manifest resource name.
 */
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;
using System.Reflection;

namespace KREG.Common
{
    public static class EmbeddedResourceHandler
    {
        public static BitmapImage GetImage(string path)
        {
            return ToBitmapImage(new System.Drawing.Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(path)));
        }
        private static BitmapImage ToBitmapImage(System.Drawing.Image bitmap)
        {
            using (var memory = new MemoryStream())
            {
                bitmap.Save(memory, ImageFormat.Png);
                memory.Position = 0;
                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = memory;
                // OnLoad reads the whole stream during EndInit, so the stream can be disposed on
                // return; Freeze makes the image usable from any thread.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                bitmapImage.Freeze();

                return bitmapImage;
            }
        }
    }
}
