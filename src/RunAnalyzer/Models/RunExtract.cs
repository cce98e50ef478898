/*
 * A statistics-only span of a run, whose constructor hands its copied segments to RunBase for full
 * recomputation.
 */
using System;

namespace RunAnalyzer.Models;

public class RunExtract
   : RunBase
{
   public RunExtract(DateTime startTime, RunSegments segments)
      : base(startTime, segments)
   {
   }
}
