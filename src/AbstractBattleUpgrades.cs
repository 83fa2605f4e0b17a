  /// <summary>
  /// Battle upgrade grade whose attribute bonus is 0.1 per level, so level 3 gives about 0.3, and
  /// which lists no upgrading properties.
  /// </summary>
  public abstract class AbstractBattleUpgrades : AbstractScienceEntity
    {
        protected AbstractBattleUpgrades(int level)
        {
            Level = level;
        }

        public override string[] UpgradingProperties
        {
            get
            {
                return new string[] { };
            }
        }

        public float AtributeBonus
        {
            get { return 0.1f * Level; }
        }
  }
