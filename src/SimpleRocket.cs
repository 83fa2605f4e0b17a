using UnityEngine;

/// <summary>
/// Базовый класс для ракет
/// </summary>
public class SimpleRocket

{
    /// <summary>
    /// Время полета ракеты в миллисекундах
    /// </summary>
    public long time;
    /// <summary>
    /// координатыв конечной точки
    /// </summary>
    public Vector3 endCoord;

    /// <summary>
    /// координаты начала
    /// </summary>
    public Vector3 startCoord;
    /// <summary>
    /// Цель для ракеты
    /// </summary>
    public SimpleUnit target;
    /// <summary>
    /// Нанесенный урон
    /// </summary>
    public int damage;
    /// <summary>
    /// Ссылка на _mytransform Ракеты (если она есть)
    /// </summary>
    protected Transform _myTransform;
    /// <summary>
    /// Сколько осталось до взрыва ракеты
    /// </summary>
    public int dt;


    protected bool once;
    public bool stopTimer;
    public int ownerID;
    public long startFlyTime;
    public bool attacker;

    public SimpleRocket() { }

    /// <summary>
    /// Hits only on the tick exactly equal to launch time plus flight time. It returns true once
    /// that tick is reached, whether or not damage was dealt.
    /// </summary>
    public virtual bool ApplyDamage(long currentTime)
    {
        bool stop = false;
        if (startFlyTime + time == currentTime)
        {
            dt -= (int)time;
            // The target may have died from another hit during flight. In that case the rocket is
            // spent without dealing damage.
            if (target != null && target.unitParam.HP > 0)
            {
                BattleLogger.GetInstance().Writer(target.GetComponent<SimpleUnit>().shipID + " - Rocket " + damage + " - " + ownerID);
                target.unitParam.HP -= damage;
                if (target.unitParam.HP <= 0)
                {

                    // Rocket kills pass true as the last argument, while laser kills through
                    // SimpleUnit.Delete pass false.
                    BattleController.GetInstance().DeleteUnit(target.unitParam.armorType, target, target.attacker,true);
                }
            }
            else
            {
                BattleLogger.GetInstance().Writer("ROCKET " + ownerID + " can`t HIT NULL target");
            }
            stop = true;
        }
        return stop;
    }
}
