/*
 * The kinds of popup, numbered from 0 in declaration order.
 */
namespace Assets.Scripts.PopupMenu
{
    public enum PopupState
    {
        Resource1,
        Resource2,
        Credits,
        Engineer,
        Cancel,
        ChangeShield,
        BattleFail,
        LeaveHole
    }
}
