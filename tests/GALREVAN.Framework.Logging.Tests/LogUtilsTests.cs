/*
 * Checks that GetClientIpAddress returns the connection's remote address, and returns the
 * X-Forwarded-For header's value instead once that header is set.
 */
using GALREVAN.Framework.Logging.Business.Utils;
using Microsoft.AspNetCore.Http;
using System.Net;
using Xunit;

namespace GALREVAN.Framework.Logging.Tests
{
    public class LogUtilsTests
    {
        [Fact]
        public void GetClientIpAddress_ReadsTheConnectionOrTheForwardedHeader()
        {
            var context = new DefaultHttpContext();
            context.Connection.RemoteIpAddress = IPAddress.Loopback;

            Assert.Equal("127.0.0.1", LogUtils.GetClientIpAddress(context));

            // From here on the header takes precedence over the connection address.
            context.Request.Headers["X-Forwarded-For"] = "127.0.0.2";

            Assert.Equal("127.0.0.2", LogUtils.GetClientIpAddress(context));
        }
    }
}
