/*
 * Data holders for achievement progress: AchievementProgressAdapter wraps a list of
 * AchievementAdapter records, each with a name, progress identifier, open and reward flags and a
 * category.
 */
using System.Collections.Generic;
using UnityEngine;

public class Hero : MonoBehaviour
{
  public Hero() { }
}

public class AchievementProgressAdapter
{
  public List<AchievementAdapter> achievementProgressAdapter;

  public AchievementProgressAdapter()
  {
    
  }
}

public class AchievementAdapter
{
  public string achievementName;

  public int progressIdentifier;

  public bool openStatus;

  public bool rewardCollected;

  public int cathegory;
}
