/*
 * Achievement categories, numbered from 0 in declaration order, Base to Map.
 */
namespace Assets.Scripts.LogicManagers.Managers
{
    public enum AchievementCathegory
    {
        Base,
        Fleet,
        Defence,
        Battle,
        Map
    }
}
