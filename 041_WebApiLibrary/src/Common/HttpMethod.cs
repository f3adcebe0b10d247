namespace WebApiLibrary.Common {
    public enum HttpMethod {
        GET,
        POST,
        PUT,
        DELETE
    }
}
