/*
 * Building upgrade tasks held as separate arrays of names, status bytes, remaining grade times and
 * full grade times.
 */
using Assets.Scripts.PublicEnum;

public class StructureUpgraidingInfoAdapter
{
  public string[] structureName;

	public byte[] status;

  public int[] gradeTimeRemaining;

  public int[] gradeTime;
}
