/*
 * Holds the filter fields for a log query on top of the paging fields inherited from
 * PaginationRequest; every field is optional or has a default.
 */
using System;

using Serilog.Events;

using GALREVAN.Framework.Common;

namespace GALREVAN.Framework.Logging.Models
{
    public class LogQueryModel : PaginationRequest
    {
        /// <summary>
        /// Nullable, so a query can leave the level unset.
        /// </summary>
        public LogEventLevel? Level { get; set; }
        public string Action { get; set; }
        public string UserId { get; set; }
        public string UserName { get; set; }
        public string ObjectId { get; set; }
        public string ObjectType { get; set; }
        public string Module { get; set; }
        /// <summary>
        /// Together with DateTo, defaults to a wide date window when the caller sets no bounds.
        /// </summary>
        public DateTime DateFrom { get; set; } = new DateTime(1983, 1, 1);
        public DateTime DateTo { get; set; } = new DateTime(2083, 1, 1);
        public double MinimumShouldMatch { get; set; } = 75;
    }
}
