using System.Diagnostics;
using Core.Extensions;
using Core.Patterns;
using Environment = System.Environment;
using IOException = System.IO.IOException;
using Path = System.IO.Path;
using File = System.IO.File;
using Directory = System.IO.Directory;
using DirectoryInfo = System.IO.DirectoryInfo;

namespace Core
{
    /// <summary>
    /// Software application information.
    /// </summary>
    public static class AppInfo
    {
        /// <summary>
        /// Statically-initializes the <see cref="AppInfo"/> class.
        /// </summary>
        static AppInfo()
        {
            // Version details come from the running executable file, since pathOnly is false.
            // Every property set below is derived from them, so this read must come first.
            var versionInfo = FileVersionInfo.GetVersionInfo(
                Utility.GetApplicationPath(pathOnly: false)
                );

            Copyright = versionInfo.LegalCopyright;
            PreRelease = versionInfo.FilePrivatePart > 0;
            Title = versionInfo.ProductName;
            TitleLetters = Title.GetLetters();
            // Only the major part is kept. GetBestSoftwareVersion compares offered version numbers
            // against this value.
            Version = (byte)versionInfo.FileMajorPart;

            // The data folder sits under the user's local application data and is named by
            // TitleLetters.
            DataPath = Path.Combine(
                Environment.GetFolderPath(
                    Environment.SpecialFolder.LocalApplicationData
                    ),
                TitleLetters
                );

            // This must come after DataPath is assigned, because GetFileName combines the name
            // with DataPath.
            ConfigurationFileName = GetFileName(
                $"{TitleLetters}.config");
        }

        /// <summary>
        /// Gets the application data path.
        /// </summary>
        /// <value>
        /// The data path.
        /// </value>
        public static string DataPath { get; }

        /// <summary>
        /// Gets the settings file name.
        /// </summary>
        /// <value>
        /// The settings file name.
        /// </value>
        public static string ConfigurationFileName { get; }

        /// <summary>
        /// Gets or sets the application copyright information.
        /// </summary>
        /// <value>
        /// The copyright.
        /// </value>
        public static string Copyright { get; private set; }

        /// <summary>
        /// Gets the directory name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public static string GetDirectoryName(string name)
        {
            var result = GetFileName(name);

            // The folder is created on first request, so callers can write into the returned path
            // straight away.
            if (!Directory.Exists(result))
                Directory.CreateDirectory(result);

            return result;
        }

        /// <summary>
        /// Gets the file name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public static string GetFileName(string name) => 
            Path.Combine(DataPath, name);

        /// <summary>
        /// Gets or sets a value indicating whether this instance is pre release.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is pre release; otherwise, <c>false</c>.
        /// </value>
        public static bool PreRelease { get; set; }

        /// <summary>
        /// Gets or sets the title of the application.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public static string Title { get; private set; }

        /// <summary>
        /// Gets the title letters.
        /// </summary>
        public static string TitleLetters { get; private set; }

        /// <summary>
        /// Gets the software version.
        /// </summary>
        public static byte Version { get; private set; }
    }
}
