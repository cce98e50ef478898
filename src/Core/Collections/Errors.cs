/*
 * Collects error messages, each with an optional exception, newest first by default. It raises
 * Added for every entry and can join the messages into one string.
 */
using Core.Exceptions;
using Core.Extensions;
using System;
using System.Collections.Generic;
using System.Text;

namespace Core.Collections
{
   public class Errors
   {
      public void Add(string? message, Exception? exception = null)
      {
         // With ReverseOrder true (the default) each entry is inserted at index 0, so enumeration
         // yields the newest first. Otherwise entries are appended in arrival order.
         var index = ReverseOrder ? 0 : _errors.Count;
         // For an AppException the exception's own message is stored, the exception is dropped and
         // the message argument is ignored. Added still receives the original arguments.
         if (exception is AppException)
         {
            _errors.Insert(index, (exception.Message, null));
         }
         else
         {
            _errors.Insert(index, (message!, exception));
         }
         Added?.Invoke(message, exception);
      }

      public void Add(Exception exception) => Add(exception.Message, exception);

      public event Action<string?, Exception? /*message, exception*/>? Added;

      public void Clear() => _errors.Clear();

      public uint Count => (uint)_errors.Count;

      public void Enum(Func<string, Exception?, bool> callback) => _errors.Enum(pair => callback(pair.message, pair.exception));
      public void Enum(Action<string, Exception?> callback) => _errors.Enum(pair => callback(pair.message, pair.exception));

      public bool HasErrors => Count != 0;

      public bool ReverseOrder { get; set; } = true;

      public override string? ToString()
      {
         // Returns null rather than an empty string when nothing has been added.
         if (!HasErrors)
         {
            return null;
         }

         var builder = new StringBuilder();
         Enum((message, ex) =>
         {
            builder.EndWithDoubleCrLf(true);
            builder.Append(message);
         });
         return builder.ToString();
      }

      private readonly List<(string message, Exception? exception)> _errors = [];
   }
}
