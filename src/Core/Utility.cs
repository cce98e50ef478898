using System.IO;
using Core.Extensions;
using Core.Models;

using Assembly = System.Reflection.Assembly;
using BindingFlags = System.Reflection.BindingFlags;
using Encoding = System.Text.Encoding;
using EventInfo = System.Reflection.EventInfo;
using Path = System.IO.Path;
using Thread = System.Threading.Thread;
using Application = System.Windows.Forms.Application;
using System.Text;
using Core.Patterns;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;

namespace Core
{
	/// <summary>
	/// Common utility methods.
	/// </summary>
	public static class Utility
	{
		/// <summary>
		/// Each character is drawn from a cryptographic random source over the set below. A length
		/// of 0 returns an empty string.
		/// </summary>
		public static string CreateNonce(uint length)
		{
			var characters = new char[length];

			// The digits start at 1, so the set has 35 characters, giving about 5.13 bits per
			// character.
			const string validChars = "abcdefghijklmnopqrstuvwxyz123456789";

			var bytes = new byte[length * 4];
			using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(bytes);
			for (uint i = 0; i < length; i++)
				characters[i] = validChars[(int)(BitConverter.ToUInt32(bytes, (int)i * 4) % validChars.Length)];

			return new String(characters);
		}

		/// <summary>
		/// The result is 32 lowercase hexadecimal characters with the hyphens removed.
		/// </summary>
		public static string CreateUniqueId() => Guid.NewGuid().ToString().Replace("-", null).ToLower();

		public static string? GetApplicationExePath(bool pathOnly = false)
		{
			// The path can be null. StringOrNull also turns an empty or whitespace-only path
			// into null, and only a non-null path is cut down to its folder.
			string? result = Assembly.GetEntryAssembly().GetPath(false);

			if (StringOrNull(ref result) && pathOnly)
				result = Path.GetDirectoryName(result);

			return result;
		}

		/// <summary>
		/// Gets the path for the specified <paramref name="assembly"/> or the entry assembly, if not specified.
		/// </summary>
		/// <param name="assembly"></param>
		/// <param name="pathOnly"></param>
		/// <returns></returns>
		public static string? GetApplicationPath(Assembly? assembly = null, bool pathOnly = true) => assembly.GetPath(pathOnly);

		/// <summary>
		/// Returns the highest-numbered entry that has been released by today's UTC date and passes
		/// the pre-release filter, but only if it is newer than AppInfo.Version. Otherwise it
		/// returns null.
		/// </summary>
		public static SoftwareVersionModel? GetBestSoftwareVersion(
			SoftwareVersionModels models, bool includePreRelease = false)
		{
			SoftwareVersionModel? result = null;
			var now = DateTime.UtcNow.Date;
			var notes = new List<string>();

			// Entries are visited in list order, and a later entry replaces the pick only when its
			// Number is higher.
			models.Versions.Enum(v =>
			{
				if ((result == null || v.Number > result.Number) && now >= v.Date)
				{
					if (includePreRelease || !v.PreRelease)
					{
						if (v.Number > AppInfo.Version)
						{
							// Notes from each accepted version newer than the installed one are
							// merged without duplicates, in the order first seen. This lets the
							// user see changes from every version being skipped over.
							v.NoteItems.Enum(note => { if (!notes.Contains(note)) notes.Add(note); });
						}

						result = v;
					}
				}
			});

			// Merged notes replace the pick's own notes only when at least one note was gathered.
			if (result?.Number > AppInfo.Version)
			{
				if (notes.Count > 0)
					result.NoteItems = notes.ToArray();
			}
			else
			{
				result = null;
			}

			return result;
		}

		/// <summary>
		/// Scans the executing assembly for <see cref="SingletonObjectAttribute"/> and initializes the objects.
		/// </summary>
		/// <for><see cref="Patterns.Singleton{TEntity}"/> initialization.</for>
		public static int InitializeSingletons() => Assembly.GetExecutingAssembly().InitializeSingletons();

		/// <summary>
		/// Removes the event handlers.
		/// </summary>
		/// <param name="o">The object containing events.</param>
		/// <param name="eventName">Name of the event.</param>
		public static void RemoveEventHandlers(object o, string? eventName = default)
		{
			Type type = o.GetType();

			// Clears the handlers of every public instance event, or only of the event matching
			// eventName, ignoring case.
			type.GetEvents(BindingFlags.Public | BindingFlags.Instance).Enum((eventInfo) =>
			{
				if (eventName == null || string.Equals(eventName, eventInfo.Name, StringComparison.OrdinalIgnoreCase))
				{
					// Handlers are reached through a field with the event's own name. An event
					// without such a field is left untouched.
					var field = type.GetField(eventInfo.Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

					if (field != null)
					{
						if (field.GetValue(o) is Delegate d)
							d.GetInvocationList().Enum(handler => eventInfo.GetRemoveMethod()!.Invoke(o, new object[] { handler }));
					}
				}
			});
		}

		/// <summary>
		/// Sets the specified string to null if its length is 0.
		/// </summary>
		/// <param name="s">The string to check.</param>
		/// <returns>True if the string is not null; otherwise, false.</returns>
		public static bool SetStringNull(ref string? s)
		{
			// Only a zero-length string becomes null. Whitespace is kept, unlike StringOrNull.
			if (s != null && s.Length == 0)
				s = null;

			return s != null;
		}

		/// <summary>
		/// Sets the object's value.
		/// </summary>
		/// <typeparam name="T">The type of object.</typeparam>
		/// <param name="o">The object.</param>
		/// <param name="value">The value.</param>
		/// <param name="previousCallback"></param>
		/// <returns>True if the object was changed; otherwise, false if the object's value remained the same.</returns>
		public static bool SetValue<T>(ref T o, T value, Action<T?>? previousCallback = default)
		{
			// The static Equals handles null on either side, so a null-to-null assignment reports
			// no change.
			bool result = !Equals(o, value);

			if (result)
			{
				if (typeof(T).IsValueType && Equals(o, value))
				{
					result = false;
				}
				else
				{
					// The callback gets the old value, before it is overwritten, and only when the
					// old value is not null.
					if (previousCallback != null && o != null)
						previousCallback(o);

					o = value;
				}
			}

			return result;
		}

		/// <summary>
		/// Sets the specified string value and when the value is empty, null is applied.
		/// </summary>
		/// <remarks>
		/// The string will be trimmed via the <see cref="StringOrNull(ref string?, bool, bool)"/> method.
		/// </remarks>
		/// <param name="s"></param>
		/// <param name="value"></param>
		/// <param name="previousCallback"></param>
		/// <returns></returns>
		public static bool SetValue(ref string? s, string? value, Action<string?>? previousCallback = default) => SetValue(ref s, value, true, previousCallback);

		/// <summary>
		/// With trim, "  " becomes null and " a " becomes "a". Without trim, only "" becomes null.
		/// The comparison that follows uses the normalized value.
		/// </summary>
		public static bool SetValue(ref string? s, string? value, bool trim, Action<string?>? previousCallback = default)
		{
			if (trim)
			{
				StringOrNull(ref value);
			}
			else
			{
				SetStringNull(ref value);
			}

			return SetValue<string?>(ref s, value, previousCallback);
		}

		/// <summary>
		/// Checks the specified <paramref name="s"/> string value and sets it to null if it has a length equal to 0.
		/// </summary>
		/// <param name="s">The string variable to check.</param>
		/// <param name="trim">Indicates whether the <see cref="string.Trim"/> method will be called.</param>
		/// <param name="throwException">If true and <paramref name="s"/> is null after initial processing, an <see cref="ArgumentNullException"/> is thrown.</param>
		/// <returns><see langword="true"/> if <paramref name="s"/> is not null.</returns>
		public static bool StringOrNull([NotNullWhen(returnValue: true)] ref string? s, bool trim = true, bool throwException = default)
		{
			return StringOrNull(ref s, trim, trim, throwException);
		}

		public static bool StringOrNull([NotNullWhen(returnValue: true)] ref string? s, bool trimLeft, bool trimRight, bool throwException)
		{
			if (s != null)
			{
				var length = s.Length;

				if (length > 0)
				{
					if (trimLeft & trimRight)
					{
						// Trim is called only when an edge character is whitespace. The length > 1
						// test skips rechecking a single character, which is both the first and
						// the last.
						if (char.IsWhiteSpace(s[0]) || (length > 1 && char.IsWhiteSpace(s[length - 1])))
							s = s.Trim();
					}
					else
					{
						if (trimLeft)
						{
							if (char.IsWhiteSpace(s[0]))
								s = s.TrimStart();
						}
						else if (trimRight)
						{
							if (char.IsWhiteSpace(s[length - 1]))
								s = s.TrimEnd();
						}
					}

					// A string that was all whitespace trims down to empty and ends up null.
					if (s.Length == 0)
						s = null;
				}
				else
				{
					s = null;
				}
			}

			// This throws only when the result is null after processing. For example, "   " with
			// throwException set throws.
			if (s == null && throwException)
				throw new ArgumentNullException(nameof(s));

			return s != null;
		}

		/// <summary>
		/// Creates a dictionary of two strings (key and value) from a string collection of key-value pairs.
		/// </summary>
		/// <param name="parms"></param>
		/// <returns></returns>
		public static Dictionary<string, string> StringsToDictionary(params string[] parms)
		{
			var result = new Dictionary<string, string>();

			// Arguments are read as key, value pairs. An odd count throws on the final key, and a
			// repeated key throws from Dictionary.Add.
			for (int i = 0; i < parms.Length; i += 2)
			{
				result.Add(parms[i], parms[i + 1]);
			}

			return result;
		}

		/// <summary>
		/// Try an action and return an exception, if raised.
		/// </summary>
		/// <remarks>
		/// This method should be used to fire callbacks or events that could raise an exception.
		/// </remarks>
		/// <param name="callback">Method to call.</param>
		/// <param name="throwException">Allows a breakpoint to be placed in the calling code if this is true and an exception occurs.</param>
		/// <returns></returns>
		/// <exception cref="Exception"></exception>
		public static Exception? Try(Action callback, bool throwException = default)
		{
			Exception? result = null;

			// With throwException true, an exception propagates to the caller instead of being
			// returned.
			if (throwException)
			{
				callback();
			}
			else
			{
				try
				{
					callback();
				}
				catch (Exception ex)
				{
					result = ex;
				}
			}

			return result;
		}
	}
}
