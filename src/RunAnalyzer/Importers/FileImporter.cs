/*
 * Imports GPX and TCX activity files from disk into the active database, choosing the parser from
 * each file's extension. The whole batch runs inside one database import, whose save callback is
 * passed to ImportGpx or ImportTcx together with the configured data source. A file that cannot be
 * opened or parsed, or that has any other extension, is recorded in Errors and the loop moves on
 * to the next file. Cancelled is checked after each file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core;
using Core.Extensions;
using RunAnalyzer.Data;

namespace RunAnalyzer.Importers;

/// <summary>
/// Importer for local activity files, with one fixed data source for the whole batch.
/// </summary>
public class FileImporter : ImporterBase
{
    /// <summary>
    /// The file list goes to the base class, and dataSourceID tags every activity parsed from these
    /// files.
    /// </summary>
    public FileImporter(IEnumerable<string> fileNames, DataSourceIDs dataSourceID) : base(fileNames)
    {
        DataSourceID = dataSourceID;
    }

    /// <summary>
    /// Passed to every parse call and also used as the importer's Name.
    /// </summary>
    public DataSourceIDs DataSourceID { get; }

    protected override void ImportEx()
    {
        Program.ActiveDatabase.Import(this, saveMethod =>
                                            {
                                                FileNames.Enum(fileName =>
                                                               {
                                                                   var isGPX = false;
                                                                   var isTCX = false;

                                                                   // The extension is lowercased first, so ".GPX" and
                                                                   // ".Tcx" also match; a file with no extension yields
                                                                   // an empty string and ends up in the error branch
                                                                   // below.
                                                                   switch (Path.GetExtension(fileName).ToLower())
                                                                   {
                                                                       case ".gpx":
                                                                           isGPX = true;
                                                                           break;

                                                                       case ".tcx":
                                                                           isTCX = true;
                                                                           break;
                                                                   }

                                                                   if (isGPX || isTCX)
                                                                   {
                                                                       try
                                                                       {
                                                                           // The using declaration keeps the stream open for
                                                                           // the whole parse and disposes it when the try block
                                                                           // ends.
                                                                           using var stream = File.OpenRead(fileName);

                                                                           if (isGPX) ImportGpx(DataSourceID, stream, saveMethod);
                                                                           else ImportTcx(DataSourceID, stream, saveMethod);
                                                                       }
                                                                       catch (Exception e)
                                                                       {
                                                                           // The message goes into Errors instead of
                                                                           // propagating, so one unreadable or malformed file
                                                                           // does not stop the rest of the batch.
                                                                           Errors.Add($"An activity in file '{fileName}' was not imported because it could not be read.", e);
                                                                       }
                                                                   }
                                                                   else Errors.Add($"An activity in file '{fileName}' was not imported because it is not a valid GPX or TCX file.");

                                                                   // Returning false once Cancelled is set lets the
                                                                   // file loop stop after the current file.
                                                                   return !Cancelled;
                                                               });
                                            });
    }

    public override string Name => DataSourceID.ToString();
}
