/*
 * Carries correlation data as plain settable properties with no logic: ids, span and trace
 * context, a connection id, a name, a creation time and a nested UserContext holding user id,
 * authentication flag, role and a claims dictionary.
 */
using System;
using System.Collections.Generic;

namespace Cytevan.Services.Customers.Infrastructure.Contexts
{
    internal class CorrelationContext
    {
        public string CorrelationId { get; set; }
        public string SpanContext { get; set; }
        public UserContext User { get; set; }
        public string ResourceId {get;set;}
        public string TraceId { get; set; }
        public string ConnectionId { get; set; }
        public string Name { get; set; }
        public DateTime CreatedAt { get; set; }

        public class UserContext
        {
            public string Id { get; set; }
            public bool IsAuthenticated { get; set; }
            public string Role { get; set; }
            public IDictionary<string,string> Claims { get; set; }
            
        }
    }
}
