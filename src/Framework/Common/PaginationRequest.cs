/*
 * Declares a PaginationRequest type that has no members.
 */
namespace GALREVAN.Framework.Common
{
    public class PaginationRequest
    {
    }
}
