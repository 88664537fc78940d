/*
 * Holds the acting user's identity, which the logging calls copy into each tracked event.
 */
using System;

namespace GALREVAN.Framework.Business
{
    public class RequestUser
    {
        public Guid UserId { get; set; }
        public string UserName { get; set; }
        public string UserType { get; set; }
        public string GroupType { get; set; }
    }
}
