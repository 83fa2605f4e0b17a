/*
 * Result of a battle for the server: waves sent, boosts used, retreat time, system and planet
 * numbers, user, outcome and captains.
 */
using System.Collections.Generic;

/// <summary>
/// Отослать на сервер
/// </summary>
public class SendToServerWaveFormat
{
    public List<WaveForServer> waveList;
    public SpellActionAdapter[] boosts;
    public int retreatTimeStamp;
    public int systemNumber;
    public int planetNumber;
    public string userId;
    public bool win;
    public List<CapitainsForServ> captains;
}
