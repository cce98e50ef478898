using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Core.IO
{
   /// <summary>
   /// Reads comma-separated values. Quoted fields may hold commas, doubled quotes and line breaks.
   /// </summary>
   public class CsvFileReader
   {
      /// <summary>
      /// The index of the header's column named <paramref name="name"/>; -1 when there is none.
      /// </summary>
      public int GetHeaderIndex(string name, StringComparison comparison) => Array.FindIndex(_header, column => string.Equals(column, name, comparison));

      /// <summary>
      /// Calls <paramref name="callback"/> with the fields of each data row until it returns false.
      /// With <paramref name="hasHeader"/>, the first row is the header that
      /// <see cref="GetHeaderIndex"/> searches. Blank lines are skipped; the stream stays open.
      /// </summary>
      public void Parse(Stream stream, bool hasHeader, Func<string[], bool> callback)
      {
         var reader = new StreamReader(stream);
         var fields = new List<string>();
         var field = new StringBuilder();
         var quoted = false;
         var keepGoing = true;
         while (keepGoing)
         {
            var c = reader.Read();
            if (quoted && c != -1)
            {
               // A doubled quote inside quotes is one quote; a single one ends the quoted part.
               if (c != '"')
                  field.Append((char)c);
               else if (reader.Peek() == '"')
                  field.Append((char)reader.Read());
               else
                  quoted = false;
            }
            else if (c == '"')
               quoted = true;
            else if (c == ',')
            {
               fields.Add(field.ToString());
               field.Clear();
            }
            else if (c == '\n' || c == -1)
            {
               keepGoing = c != -1;
               if (fields.Count != 0 || field.Length != 0)
               {
                  fields.Add(field.ToString());
                  field.Clear();
                  var row = fields.ToArray();
                  fields.Clear();
                  if (hasHeader)
                  {
                     _header = row;
                     hasHeader = false;
                  }
                  else
                     keepGoing &= callback(row);
               }
            }
            else if (c != '\r')
               field.Append((char)c);
         }
      }

      private string[] _header = [];
   }
}
