using Assets.Scripts.PublicEnum;

/// <summary>
/// Rules of the story battles that open a solar system: the system's story totem (ShieldType
/// StoryPart1.. = 100.., one per system in order) guards it, and while it stands the whale captain
/// of that system heals or comes back between waves.
/// </summary>
public static class StoryBattleParams
{
    private static int storyTotem;

    public static void InitStoryBattleParam()
    {
        storyTotem = BattleController.GetInstance().useTotem;
    }

    public static bool CanRegenWhale(int solarSystemId)
    {
        return storyTotem >= (int)ShieldType.StoryPart1 && storyTotem - (int)ShieldType.StoryPart1 == solarSystemId;
    }
}
