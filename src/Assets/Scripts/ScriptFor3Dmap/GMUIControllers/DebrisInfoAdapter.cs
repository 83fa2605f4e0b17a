/*
 * Holds a list of debris entries; each serializable entry gives a debris type, its maximum count
 * and a countdown in seconds.
 */
using System;
using System.Collections.Generic;
namespace Assets.Scripts.ScriptFor3Dmap.GMUIControllers
{
    public class DebrisInfoAdapter
    {
        public List<DebrisInfo> debrisInfo;
    }
    [Serializable]
    public class DebrisInfo
    {
        public int debrisType;//Debris类型
        public int debrisNum;//Debris最大数量
        public int remTime; // Debris倒计时(秒)
    }
}
