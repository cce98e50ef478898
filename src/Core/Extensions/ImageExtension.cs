using System.Drawing.Imaging;

namespace Core.Extensions
{
    public static class ImageExtension
    {
        /// <summary>
        /// The image saved in format to a new stream, positioned at its start.
        /// </summary>
        public static MemoryStream SaveEx(this Image image, ImageFormat format)
        {
            var result = new MemoryStream();
            image.Save(result, format);
            result.Position = 0;
            return result;
        }
    }
}
