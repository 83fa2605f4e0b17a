using System;
using Assets.Scripts.PublicEnum;

/// <summary>
/// Класс для бустов
/// </summary>
[Serializable]
public class SpellAction
{
    /// <summary>
    /// время в которое кастанётся спелл
    /// </summary>
    public int fireTimeMS;
    /// <summary>
    /// тип спелла
    /// </summary>
    public SpellType spellType;
    /// <summary>
    /// число определяющее цели для ускорения (для быстродействия)
    /// </summary>
    public int targetNumber;
    /// <summary>
    /// цель спелла
    /// </summary>
    public SimpleUnit target;
    /// <summary>
    /// Эфект от тотема
    /// </summary>
    public int totemEffect;


    /// <summary>
    /// Keeps the live target reference for the battle. Only time, type and target number go to the
    /// server through SpellActionAdapter.
    /// </summary>
    public SpellAction(int time, SpellType spell, int targetNum, SimpleUnit trg, int totemEffect)
    {
        fireTimeMS = time;
        spellType = spell;
        targetNumber = targetNum;
        target = trg;
        this.totemEffect = totemEffect;
    }
}
