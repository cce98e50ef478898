/*
 * Saves runs already stored in the database again. Inside Program.ActiveDatabase.Import it turns
 * off activity and date validation, then enumerates the stored runs and passes each one within
 * DateRange to saveMethod, with Database.ActiveRun set for the duration of the call.
 */
using RunAnalyzer.Data;
using Core.Exceptions;
using System;

namespace RunAnalyzer.Importers
{
   public class RunAnalyzerImporter : ImporterBase
   {
      public RunAnalyzerImporter(Database runDB) : base(runDB)
      {
      }

      public override string Name => Core.AppInfo.Title;

      protected override void ImportEx() => Program.ActiveDatabase.Import(this, saveMethod =>
      {
         ValidateActivity = ValidateDate = false;

         this.Database.EnumRuns(run =>
         {
            if (this.IsInRange(run.StartTime))
            {
               try
               {
                  this.Database.ActiveRun = run;

                  saveMethod(run);

                  this.Database.ActiveRun = null;
               }
               catch (Exception ex)
               {
                  // ActiveRun is cleared on failure too, and the error is recorded so that
                  // enumeration goes on with the next run.
                  this.Database.ActiveRun = null;
                  this.Errors.Add("Failed to read segments for an activity on " + Database.ToDateTimeDisplay(run.StartTime) + ".", ex);
               }
            }
            else if (run.StartTime > DateRange.Item2)
            {
               return false; // More recent than the stop date, so stop enumerating
            }

            return !Cancelled;
         });
      });
   }
}
