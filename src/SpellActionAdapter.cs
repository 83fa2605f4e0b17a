/*
 * Copies a SpellAction's fire time, spell type and target number into a form sent to the server.
 * The success and activation flags stay false until other code sets them.
 */
using Assets.Scripts.PublicEnum;

/// <summary>
/// Аадаптер для SpellAction для отсылки на сервер
/// </summary>
public class SpellActionAdapter
{
    public int fireTimeMS;
    public SpellType spellType;
    public int targetNumber;
    public bool success;
    public bool spellActivated;

    public SpellActionAdapter(SpellAction spell)
    {
        fireTimeMS = spell.fireTimeMS;
        spellType = spell.spellType;
        targetNumber = spell.targetNumber;
    }

    public SpellActionAdapter() { }
}
