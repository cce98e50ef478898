namespace RunAnalyzer.Data
{
   /// <summary>
   /// Where a run was imported from.
   /// </summary>
   public enum DataSourceIDs
   {
      Unknown,
      Fitbit,
      Garmin,
      RunKeeper
   }
}
