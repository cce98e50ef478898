using System;
using System.Drawing;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Core.IO
{
   /// <summary>
   /// Reads and writes objects as JSON files through System.Text.Json.
   /// </summary>
   public static class Serializer
   {
      private static readonly JsonSerializerOptions Options = new() { WriteIndented = true, Converters = { new ColorConverter() } };

      public static T? FromFile<T>(string fileName)
      {
         using var stream = File.OpenRead(fileName);
         return JsonSerializer.Deserialize<T>(stream, Options);
      }

      /// <summary>
      /// Writes <paramref name="value"/> to <paramref name="fileName"/>, creating its folder when missing.
      /// </summary>
      public static void ToFile<T>(T value, string fileName)
      {
         Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
         using var stream = File.Create(fileName);
         JsonSerializer.Serialize(stream, value, Options);
      }

      /// <summary>
      /// Keeps a <see cref="Color"/> as its ARGB value: its properties are read-only, so it would
      /// otherwise come back empty.
      /// </summary>
      private class ColorConverter : JsonConverter<Color>
      {
         public override Color Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => Color.FromArgb(reader.GetInt32());

         public override void Write(Utf8JsonWriter writer, Color value, JsonSerializerOptions options) => writer.WriteNumberValue(value.ToArgb());
      }
   }
}
