/// <summary>
/// Per-side loss counts for a battle, as attacker and defender int arrays.
/// </summary>
public class BattleReportAdapter {

	public int[] atackerLost;
	public int[] defenderLost;

}
