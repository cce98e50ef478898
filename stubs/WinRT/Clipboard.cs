// Stand-in for the WinRT clipboard notice (Windows.ApplicationModel.DataTransfer.Clipboard), which exists
// only on Windows. The event exists so that ClipboardManager can attach to it; nothing raises it.
// Copying itself goes through WinForms' Clipboard.
namespace Windows.ApplicationModel.DataTransfer
{
    public static class Clipboard
    {
        public static event EventHandler<object>? ContentChanged;
    }
}
