/*
 * Entry point and shared application state. Main accepts one argument: an existing database file,
 * or otherwise a URI passed to OAuth authorization, after which it exits without any window. It
 * then loads the configuration unless Shift or Control is held, runs MainForm and saves the
 * configuration afterwards. Static properties track the active database, the form that owns
 * dialogs and a status line, each raising a change event.
 */
using Core;
using Core.Forms;
using Core.IO;
using Core.Networking;
using RunAnalyzer.Data;
using RunAnalyzer.Forms;
using RunAnalyzer.Models;
using System;
using System.IO;
using System.Windows.Forms;

namespace RunAnalyzer
{
   internal static class Program
   {
      public static Database? ActiveDatabase
      {
         get => _activeDatabase;
         set
         {
            // A change also stores the database's file name in the configuration so the next start
            // reopens it. Configuration must already be set.
            if (Utility.SetValue(ref _activeDatabase, value))
            {
               Configuration!.DatabaseFile = value?.FileName;
               ActiveDatabaseChanged?.Invoke();
            }
         }
      }
      private static Database? _activeDatabase;

      public static event Action? ActiveDatabaseChanged;

      public static BaseForm ActiveForm
      {
         // Falls back to MainForm when no modal form is active.
         get => _activeForm ?? MainForm!;
         private set => _activeForm = value;
      }
      private static BaseForm? _activeForm;

      /// <summary>
      /// Get a reference to the configuration object.
      /// </summary>
      /// <remarks>
      /// After <see cref="Main()"/> is called, this won't be null unless something horrible has happened.
      /// </remarks>
      public static Configuration? Configuration { get; private set; }

      [STAThread]
      private static void Main(string[] parms)
      {
         // used when a shortcut is created
         string? dbFileName = null;
         if (parms.Length == 1)
         {
            Utility.Try(() =>
            {
               if (File.Exists(parms[0]))
               {
                  dbFileName = parms[0];
               }
            }, false);
            // An argument that is not an existing file is treated as an authorization URI, and the
            // process returns before any UI is created.
            if (dbFileName is null)
            {
               Utility.Try(() => OAuthAuthorizer.AuthorizeFromUri(new Uri(parms[0])), false);
               return;
            }
         }

         Application.EnableVisualStyles();
         Application.SetCompatibleTextRenderingDefault(false);
         Constants.IsRunMode = true;

         var configFile = AppInfo.ConfigurationFileName;
         var kbdModifiers = Control.ModifierKeys;
         // Holding Shift or Control at startup skips the saved configuration and starts from
         // defaults, as does a load that fails.
         if (!kbdModifiers.HasFlag(Keys.Shift) && !kbdModifiers.HasFlag(Keys.Control) && File.Exists(configFile))
         {
            Utility.Try(() => Configuration = Serializer.FromFile<Configuration?>(configFile), false);
         }
         Configuration ??= new Configuration();
         // A database named on the command line replaces the configured one.
         if (dbFileName is not null)
         {
            Configuration.DatabaseFile = dbFileName;
            dbFileName = null;
         }
         try
         {
            MainForm = new MainForm();
            Application.Run(MainForm);
            // Saved only after the main window closes; an exception from Application.Run skips the
            // save.
            Utility.Try(() => Serializer.ToFile(Configuration, configFile), false);
            if (Constants.RunOnExit is not null && File.Exists(Constants.RunOnExit))
            {
               Utility.Try(() => System.Diagnostics.Process.Start(Constants.RunOnExit), false);
            }
         }
         catch (Exception e)
         {
            BaseForm.ShowException(null, e, Constants.ErrorUnhandledException);
         }
      }

      public static MainForm? MainForm { get; private set; }

      public static bool SetActiveRun(Run? run = null)
      {
         var ret = false;
         // ActiveDatabase must be non-null. Without runs nothing loads and false is returned, and
         // a null run means LastRun.
         if (ActiveDatabase!.HasRuns)
         {
            if (run is null)
            {
               run = ActiveDatabase.LastRun;
            }
            try
            {
               ActiveForm.ShowWaitCursor(() => ActiveDatabase.ActiveRun = run, false);
               ret = true;
            }
            catch (Exception ex)
            {
               ActiveForm.ShowException(ex, "Information about the run on " + Database.ToDateTimeDisplay(run.StartTime) + " could not be loaded from the database.");
            }
         }
         return ret;
      }

      public static string? Status
      {
         get => _status;
         set
         {
            // A prompt replaces the given text whenever there is no database, no runs or no active
            // run, so a caller's text shows only while a run is active.
            if (ActiveDatabase is null)
            {
               value = "Choose a run database to see available runs";
            }
            else if (!ActiveDatabase.HasRuns)
            {
               value = "Import your run data to see available runs";
            }
            else if (ActiveDatabase.ActiveRun is null)
            {
               value = "Choose a run to view the details";
            }

            if (Utility.SetValue(ref _status, value))
            {
               StatusChanged?.Invoke();
            }
         }
      }
      private static string? _status;
      public static event Action? StatusChanged;

      public static DialogResult UseForm(ModalForm form, bool disposeForm = true)
      {
         // Nested dialogs are owned by the current modal form, or by MainForm at the top level.
         // ActiveForm is restored afterwards so later dialogs get the right owner.
         var priorForm = ActiveForm == MainForm ? null : ActiveForm;
         ActiveForm = form;
         var ret = form.ShowDialog(priorForm ?? MainForm!);
         ActiveForm = priorForm!;
         if (disposeForm)
         {
            form.Dispose();
         }
         return ret;
      }
   }
}
