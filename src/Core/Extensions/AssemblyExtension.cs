using System.Reflection;
using Core.Patterns;

namespace Core.Extensions
{
    public static class AssemblyExtension
    {
        /// <summary>
        /// The file of the assembly, or its folder when pathOnly. A null assembly means the entry
        /// assembly, or this one when there is none (as under a test host).
        /// </summary>
        public static string? GetPath(this Assembly? assembly, bool pathOnly)
        {
            var result = (assembly ?? Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).Location;
            return pathOnly ? Path.GetDirectoryName(result) : result;
        }

        /// <summary>
        /// Creates the instance of every <see cref="SingletonObjectAttribute"/> class and returns their count.
        /// </summary>
        public static int InitializeSingletons(this Assembly assembly)
        {
            var result = 0;
            assembly.GetTypes().Enum(type =>
            {
                if (type.IsDefined(typeof(SingletonObjectAttribute), false))
                {
                    typeof(Singleton<>).MakeGenericType(type).GetProperty(nameof(Singleton<object>.Instance)).GetValue(null);
                    result++;
                }
            });
            return result;
        }
    }
}
