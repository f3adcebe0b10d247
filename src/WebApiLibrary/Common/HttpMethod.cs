/*
 * HTTP verbs; the mixed-case members are aliases that share the upper-case values.
 */
namespace WebApiLibrary.Common {
    public enum HttpMethod {
        GET,
        POST,
        PUT,
        DELETE,
        // Spellings the client parts use.
        Get = GET,
        Post = POST,
        Put = PUT,
        Delete = DELETE
    }
}
