/*
 * Application exception carrying only a message; the OAuth scope exception derives from it.
 */
namespace Core.Exceptions
{
    public class AppException : Exception
    {
        public AppException(string message) : base(message) { }
    }
}
