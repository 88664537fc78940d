/*
 * Returns the request's client address: the connection's remote IP, replaced by the raw
 * X-Forwarded-For header whenever that header is present, even when it is empty or lists several
 * comma-separated hops.
 */
using Microsoft.AspNetCore.Http;

namespace GALREVAN.Framework.Logging.Business.Utils
{
    public static class LogUtils
    {
        public static string GetClientIpAddress(HttpContext context)
        {
            var ipAddress = context.Connection.RemoteIpAddress.ToString();
            if (context.Request.Headers.ContainsKey("X-Forwarded-For"))
                ipAddress = context.Request.Headers["X-Forwarded-For"];

            return ipAddress;
        }
    }
}
