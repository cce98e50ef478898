using System.IO;
using System.Runtime.Versioning;
using Windows.ApplicationModel.DataTransfer;
using System.Drawing.Imaging;
using Core.Extensions;
using Core.Patterns;
using Image = System.Drawing.Image;
using Bitmap = System.Drawing.Bitmap;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;
using WinClipboard = System.Windows.Forms.Clipboard;
using DataObject = System.Windows.Forms.DataObject;

namespace Core
{
    /// <summary>
    /// A clipboard manager.
    /// </summary>
    public static class ClipboardManager
    {
        /// <summary>
        /// Initializes the <see cref="ClipboardManager"/> class.
        /// </summary>
        static ClipboardManager()
        {
            // ChangedEvent has to exist before the handler below is attached, because that handler
            // fires it.
            ChangedEvent = new ChangedEventBase();

            // This is the WinRT clipboard, so changes made by any application raise this event. A
            // change this class did not cause drops AppData, because AppData no longer goes with
            // what the clipboard holds.
            Windows.ApplicationModel.DataTransfer.Clipboard.ContentChanged += (sender, e) =>
            {
                if (!IgnoreNextClipboardEvent)
                {
                    _appData = null;
                    ChangedEvent.FireChanged();
                }

                // The flag is cleared after every event, so only the one change that follows our
                // own Copy is skipped.
                IgnoreNextClipboardEvent = false;
            };
        }

        /// <summary>
        /// This object lives only in this process and is never written to the system clipboard.
        /// </summary>
        static object? _appData;

        /// <summary>
        /// Gets or sets the application data.
        /// </summary>
        public static object? AppData
        {
            get => _appData;

            set
            {
                // ChangedEvent fires only when the stored object actually changes.
                if (Utility.SetValue(ref _appData, value))
                    ChangedEvent.FireChanged();
            }
        }

        /// <summary>
        /// Gets the changed event.
        /// </summary>
        public static ChangedEventBase ChangedEvent { get; }

        static bool Copy(string? text, Image? image)
        {
            // The flag is raised before writing, so the ContentChanged event that this write
            // causes neither clears AppData nor fires ChangedEvent.
            bool result = IgnoreNextClipboardEvent = true;

            try
            {
                if (text != null)
                {
                    WinClipboard.SetText(text);
                }
                else
                {
                    // With text null, an image is expected. If both are null, the dereference
                    // throws and the catch below returns false.
                    using var stream = image!.SaveEx(format: ImageFormat.Png);
                    var dataObject = new DataObject();
                    // The image is stored as a PNG stream under the "PNG" format name, which
                    // GetImage looks for first.
                    dataObject.SetData("PNG", false, stream);
                    // Passing true keeps the data on the clipboard after this application exits.
                    WinClipboard.SetDataObject(dataObject, true);
                }
            }
            catch
            {
                // The flag is cleared on failure, so the next real clipboard change is not
                // skipped.
                result = false;
                IgnoreNextClipboardEvent = false;
            }

            return result;
        }

        public static bool Copy(string? text) => Copy(text, null);

        public static bool Copy(Image image) => Copy(null, image);

        /// <summary>
        /// Gets the image from the Windows Clipboard.
        /// </summary>
        /// <returns></returns>
        public static Image? GetImage()
        {
            Bitmap? result = null;
            var dataObject = WinClipboard.GetDataObject();

            if (dataObject != null)
            {
                // Only a MemoryStream stored under "PNG" is read here. Any other form gives null
                // and falls through to the fallback below. The image is copied, so it does not
                // depend on the stream disposed here.
                using var stream = dataObject.GetData("PNG", false) as MemoryStream;

                if (stream != null)
                    using (var image = new Bitmap(stream))
                        result = new Bitmap(image);
            }

            // Falls back to the standard clipboard image when no PNG entry was found.
            return result ?? WinClipboard.GetImage();
        }

        public static string? GetText() => WinClipboard.GetText();

        /// <summary>
        /// Gets a value indicating whether this application data object exists.
        /// </summary>
        public static bool HasAppData => AppData != default;

        /// <summary>
        /// Gets an indication if there is any clipboard data to be pasted.
        /// </summary>
        public static bool HasData => HasAppData || HasImage || HasText;

        /// <summary>
        /// Gets an indication if there is an image to be pasted.
        /// </summary>
        public static bool HasImage => WinClipboard.ContainsImage();

        /// <summary>
        /// Gets a value indicating whether this instance has image or application data.
        /// </summary>
        public static bool HasImageOrAppData => HasAppData || HasImage;

        /// <summary>
        /// Gets an indication if there is text to be pasted.
        /// </summary>
        public static bool HasText => WinClipboard.ContainsText();

        static bool IgnoreNextClipboardEvent { get; set; }
    }
}
