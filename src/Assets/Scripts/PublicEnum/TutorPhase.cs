/*
 * Names the tutorial phases, declared from Begin through End, one value per stage.
 */
namespace Assets.Scripts.PublicEnum
{
    public enum TutorPhase
    {
        Begin,
        FakeBattle,
        Shipyard,
        FirstFleet,
        Warfare,
        Portal,
        Revenge,
        Mine1,
        Mine2,
        GradeArk,
        Missions,
        End
    }
}
