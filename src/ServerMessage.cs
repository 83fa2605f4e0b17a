using System;
using System.Collections.Generic;

/// <summary>
/// Is sent after each wave. Наименования переменных намеренно изменены для сервера. Не менять!
/// </summary>
[Serializable]
public class WaveForServer
{
    public List<Assets.Scripts.PublicEnum.ShipType> ships;
    /// <summary>
    /// иначе - Время начала боя относительно старта боя в миллисекундах[wave.StartTimeMS]
    /// </summary>
    public int waveStartTimeMS;

    public WaveForServer(List<Assets.Scripts.PublicEnum.ShipType> wave, int time)
    {
        // Copies the list, so later edits to the caller's wave do not change a record already made
        // for the server.
        ships = new List<Assets.Scripts.PublicEnum.ShipType>(wave);
        this.waveStartTimeMS = time;
    }
    /// <summary>
    /// Starts with an empty list, so a record built this way has no null ship list.
    /// </summary>
    public WaveForServer() { ships = new List<Assets.Scripts.PublicEnum.ShipType>(); }
}

/// <summary>
/// посылается с индексом корабля. Наименования переменных намеренно изменены для сервера. Не менять!
/// </summary>
[Serializable]
public class CapitainsForServ
{
    public int captain;
    public int wave;
    public CapitainsForServ(int captain, int wave)
    {
        this.captain = captain;
        this.wave = wave;

    }
    public CapitainsForServ() { }
}
