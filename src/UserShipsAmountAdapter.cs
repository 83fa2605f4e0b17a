/// <summary>
/// Plain data holder pairing a ships amount array with a defence fleet type.
/// </summary>
public class UserShipsAmountAdapter
{
    public int[] shipsAmount;

    public int defenceFleetType;
}
