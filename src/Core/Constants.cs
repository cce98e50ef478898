using System;
using System.Text;
using Core.Patterns;
using Core.Text;

namespace Core
{
    /// <summary>
    /// Global constant values.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Message when updated software version is already installed.
        /// </summary>
        public static readonly string AlreadyUpToDate = "You are already running the latest version of the software. Please check back again soon.";

        /// <summary>
        /// Carriage Return and Line Feed.
        /// </summary>
        public static readonly string CrLf = "\r\n";

        /// <summary>
        /// Carriage Return and Line Feed as a byte array using the <see cref="AsciiEncoding"/> encoding.
        /// </summary>
        public static readonly byte[] CrLfBytes = Singleton<AsciiEncoding>.Instance.GetBytes(CrLf);

        /// <summary>
        /// Carriage Return and Line Feed as a character array.
        /// </summary>
        public static readonly char[] CrLfChars = new[] { '\r', '\n' };

        /// <summary>
        /// Length of the <see cref="CrLf"/> string.
        /// </summary>
        public static readonly int CrLfLength = CrLf.Length;

        /// <summary>
        /// The degree symbol.
        /// </summary>
        public static readonly string DegreeSymbol = "°";

        /// <summary>
        /// Two Carriage Return and Line Feed strings.
        /// </summary>
        public static readonly string DoubleCrLf = $"{CrLf}{CrLf}";

        /// <summary>
        /// <see cref="DoubleCrLf"/> as a byte array using the <see cref="AsciiEncoding"/> encoding.
        /// </summary>
        public static readonly byte[] DoubleCrLfBytes = Singleton<AsciiEncoding>.Instance.GetBytes(DoubleCrLf);

        /// <summary>
        /// The developer email address.
        /// </summary>
        public static readonly string EmailAddress = "developer@example.com";

        /// <summary>
        /// Error message describing what to do when the software has crashed.
        /// </summary>
        public static readonly string ErrorUnhandledException = "The software has crashed. Please show error details so the developer can be notified.";

        /// <summary>
        /// Message when software update check fails.
        /// </summary>
        public static readonly string ErrorUpdate = "Failed to determine if a newer version of the software is available because a connection could not be made to the server, or the connection timed out. If this problem persists, please visit the website directly to see if a new version is available.";

        /// <summary>
        /// Message when software update download fails.
        /// </summary>
        public static readonly string ErrorUpdateDownload = "Failed to download the updated software. If this problem persists, please visit the website directly to download the current software installer package.";
        
        /// <summary>
        /// The developer web URL.
        /// </summary>
        public static readonly string WebUrl = "https://developer.example/";

        /// <summary>
        /// Message that describes how to contact the developer.
        /// </summary>
        public static readonly string ExceptionContact = $"The developer of this software is Alex Sample. I can be reached on the web at {WebUrl} or via email to {EmailAddress}.";

        /// <summary>
        /// Question asking to show error information.
        /// </summary>
        public static readonly string ExceptionPrompt = "Would you like to see additional error information?";

        /// <summary>
        /// Question asking to copy the error to the clipboard.
        /// </summary>
        public static readonly string ExceptionPromptClipboard = "Sharing these error details with the developers will greatly enhance our ability to troubleshoot the problem. Would you like to copy the error details, along with developer contact information, to the Windows Clipboard?";

        /// <summary>
        /// This minute symbol.
        /// </summary>
        public static readonly string MinuteSymbol = "'";

        /// <summary>
        /// Not applicable.
        /// </summary>
        public static readonly string NA = "N/A";

        /// <summary>
        /// Message when a new software update is found.
        /// </summary>
        public static readonly string SoftwareUpdateFormat = "Version {0} of this application was released on {1} and is available for download. The download size is {2} bytes and contain the following note(s):\r\n\r\n{3}\r\n\r\nWould you like to download the update now?";

        /// <summary>
        /// The value is the literal text "Unknown", produced by nameof.
        /// </summary>
        public static readonly string Unknown = nameof(Unknown);

        /// <summary>
        /// Message when the software will self-update when exiting the application.
        /// </summary>
        public static readonly string UpdateOnExit = "The software update will be started when you exit this application.";

        /// <summary>
        /// Indicates whether or not the application is running or in design-mode
        /// </summary>
        public static bool IsDesignMode => !IsRunMode;

        /// <summary>
        /// Indicates whether or not the application is running.
        /// </summary>
        public static bool IsRunMode
        {
            // This defaults to false until the host sets it, so IsDesignMode reads true until
            // then.
            get;
            set;
        }

        /// <summary>
        /// Path and name of EXE to start when the application exits.
        /// </summary>
        public static string? RunOnExit
        {
            // Null means nothing is started when the application exits.
            get;
            set;
        }
    }
}
