/*
 * The resource popup's actions, numbered from 0 in declaration order.
 */
namespace Assets.Scripts.PopupMenu
{
    public enum ResourceAction
    {
        Resource,
        Grade,
        OpenSystem
    }
}
