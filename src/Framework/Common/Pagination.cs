/*
 * Declares a generic Pagination type that has no members.
 */
namespace GALREVAN.Framework.Common
{
    public class Pagination<T>
    {
    }
}
