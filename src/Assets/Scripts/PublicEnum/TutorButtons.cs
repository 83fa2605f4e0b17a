/*
 * Names the interface buttons a tutorial step can point at, with Null when no button is expected.
 */
namespace Assets.Scripts.PublicEnum
{
    public enum TutorButtons
    {
        Null,
        DefOverBtn,
        SlotBtn,
        CannonTypeBtn,
        CurCannon,
        ShopBtn,
        BuildingsBtn,
        CurBuilding,
        BuildBtn,
        FinishBtn,
        ManageBtn,
        ShipBtn,
        MapBtn,
        CurPlanet,
        Attack,
        Deploy,
        SpellBtn,
        ArkOverBtn,
        GradeBtn,
        MissionBtn
    }
}
