/*
 * Lists the HTTP verbs the JSON handler can send. Each member's name is used verbatim as the
 * request method.
 */
namespace simmanager_lib
{
    public enum Method
    {
        GET, POST
    }
}
