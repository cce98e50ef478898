/*
 * Raised when a required OAuth scope is not granted; the message names that scope.
 */
namespace Core.Exceptions
{
    public class OAuthScopeNotAuthorizedException : AppException
    {
        public OAuthScopeNotAuthorizedException(string scopeName) :
            base($"The required access right named '{scopeName}' was not granted.")
        {
        }
    }
}
