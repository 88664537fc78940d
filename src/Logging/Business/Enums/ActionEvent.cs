/*
 * Declares six action kinds, from List through Delete, plus Others.
 */
namespace GALREVAN.Framework.Logging.Models.Enums
{
    public enum ActionEvent
    {
        List,
        View,
        Read,
        Modify,
        Delete,
        Others
    }
}
