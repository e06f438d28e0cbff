/*
 * Names numeric HTTP status codes; casting a member to int gives its code, e.g.
 * (int)HttpResponseCode.NotFound is 404.
 */
namespace EmbeddedHttpServer.Constants {
    public enum HttpResponseCode {
        OK = 200,
        PartialContent = 206,
        PermanentRedirect = 301,
        Redirect = 302,
        NotModified = 304,
        Unauthorized = 401,
        Forbidden = 403,
        NotFound = 404,
        /// <summary>
        /// 416 is the standard status for a requested byte range the resource cannot satisfy.
        /// </summary>
        PartialContentError = 416,
        QuotaExceeded = 509,
        InternalServerError = 500,
        NotImplemented = 501,
        ServiceUnavailable = 503
    }
}
