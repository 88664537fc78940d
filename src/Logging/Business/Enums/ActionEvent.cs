namespace GALREVAN.Framework.Logging.Business.Enums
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
