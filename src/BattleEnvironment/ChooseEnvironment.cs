/*
 * Sets up the battle backdrop: either an attack scene with a planet or wormhole, a tilted ring and
 * NPC or opponent decor buildings, or a defence scene whose asteroids are rearranged. Start saves
 * the starting asteroid positions, ring rotation and decor building poses, and every later layout
 * is computed from those saved values rather than from the current transforms. Start must
 * therefore run before SetDefPosition or SetAttackEnvironment. Each layout comes from one number
 * taken from the planet data and the battle type, so the same number gives the same arrangement.
 */
using UnityEngine;
using System.Collections.Generic;
using DataLayer;

namespace BattleEnvironment
{
    public class ChooseEnvironment : MonoBehaviour
    {     
        public GameObject attackEnvironment;      

        public GameObject attackPlanet;
        public GameObject ring;
        public GameObject wormhole;
        public Texture[] textures;

        public Transform[] mainAsteroids;
        

        public GameObject NPCBuildingsContainer;
        public GameObject opponentBuildingsContainer;

        /// <summary>
        /// Original poses recorded in Start, used as the fixed base for every rearrangement.
        /// </summary>
        Vector3 startRingRotation;
        Vector3[] asteroidPos;
        //decors
        Vector3[] decorPos;
        Vector3[] decorRot;

        public GameObject defEnvironment;

        List<Transform> decorNPCBuildings = new List<Transform>(); 
        


        void Start()
        {
            startRingRotation = ring.transform.localEulerAngles;
            asteroidPos = new Vector3[mainAsteroids.Length];
            for (int i = 0; i < mainAsteroids.Length; i++)
            {
                asteroidPos[i] = mainAsteroids[i].position;
            }

            foreach (Transform tr in NPCBuildingsContainer.transform)
            {
                decorNPCBuildings.Add(tr);
            }

            decorPos = new Vector3[decorNPCBuildings.Count];
            decorRot = new Vector3[decorNPCBuildings.Count];
            for (int i = 0; i < decorNPCBuildings.Count; i++)
            {
                decorPos[i] = decorNPCBuildings[i].position;
                decorRot[i] = decorNPCBuildings[i].eulerAngles;
            }

            // Both decor containers stay hidden until SetDecorPosition shows one of them.
            NPCBuildingsContainer.SetActive(false);
            opponentBuildingsContainer.SetActive(false);
        }
        
        public void SetDefEnvironment()
        {            
            attackEnvironment.SetActive(false);
            defEnvironment.SetActive(true);
        }

        /// <summary>
        /// Rotates asteroid positions by a number from the planet. Wormhole battles use Id plus
        /// SolarSystemId, and other battles use the planet's prefabNumber from the global map.
        /// </summary>
        public void SetDefPosition(DBPlanet dataPlanet)
        {
            if (dataPlanet == null) return; 

            int num = 0;
            if (BattleController.battleType == BattleController.BattleType.WormHoleAttack ||
                BattleController.battleType == BattleController.BattleType.WormHoleScout)
            {
                num = dataPlanet.Id + dataPlanet.SolarSystemId;
            }
            else
            {
                GlobalMap.GMPlanetController dbPlanet = GlobalMap.GMController.instanse._allSolarSystems[dataPlanet.SolarSystemId].planets[dataPlanet.Id];
                num = dbPlanet.prefabNumber;
            }

            int offset = 0;
            int planetCount = 8;
            
            // The first eight asteroids take a cyclic shift of the first eight saved positions, so
            // at least eight are required. For num 3, asteroid 0 takes saved position 3 and
            // asteroid 5 takes (3+5)%8 = 0.
            for (int i = 0; i < planetCount; i++)
            {
                mainAsteroids[offset + i].position = asteroidPos[(num + i) % planetCount];
            }

            // The extra asteroids take saved position num*i modulo the total count. With 12
            // asteroids and num 3, asteroid 9 takes 27%12 = 3. With num 0, every extra asteroid
            // takes position 0.
            for (int i = planetCount; i < mainAsteroids.Length; i++)
            {
                mainAsteroids[i].position = asteroidPos[num * i % mainAsteroids.Length];
            }

        }

        /// <summary>
        /// A null planet falls back to planet 0 of solar system 0 and treats it as NPC.
        /// </summary>
        public void SetAttackEnvironment(DBPlanet dataPlanet)
        {
            if (dataPlanet != null)
            {
                attackEnvironment.SetActive(true);
                defEnvironment.SetActive(false);

                if (BattleController.battleType == BattleController.BattleType.RevengeAttack ||
                    BattleController.battleType == BattleController.BattleType.RevengeScout)
                {
                    // Revenge battles only hide the planet and wormhole, leaving the ring and
                    // decor buildings as they already were.
                    HidePlanet();
                }
                else if (BattleController.battleType == BattleController.BattleType.WormHoleAttack ||
                         BattleController.battleType == BattleController.BattleType.WormHoleScout)
                {
                   
                    // The color has no effect here, because with hole set to true only the
                    // wormhole is switched on.
                    SetPlanet(Color.yellow, dataPlanet.Id, true);
                    // Hides the ring, since 0 % 3 is 0.
                    SetRing(0);
                    SetDecorPosition(dataPlanet.Id, dataPlanet.PlanetType);
                }
                else
                {
                    GlobalMap.GMPlanetController dbPlanet = GlobalMap.GMController.instanse._allSolarSystems[dataPlanet.SolarSystemId].planets[dataPlanet.Id];
                    SetPlanet(dbPlanet.planetColor, dbPlanet.planetTexNumber, false);
                    SetRing(dbPlanet.prefabNumber);
                    SetDecorPosition(dbPlanet.prefabNumber, dataPlanet.PlanetType);
                }               
            }

            else
            {
                attackEnvironment.SetActive(true);
                defEnvironment.SetActive(false);

                
                GlobalMap.GMPlanetController dbPlanet = GlobalMap.GMController.instanse._allSolarSystems[0].planets[0];
                SetPlanet(dbPlanet.planetColor, dbPlanet.planetTexNumber, false);
                SetRing(dbPlanet.prefabNumber);
                SetDecorPosition(dbPlanet.prefabNumber, PlanetType.NPC);
                
            }
        }

        void SetPlanet(Color curColor, int planetNum, bool hole)
        {
            if (hole == false)
            {
                attackPlanet.SetActive(true);
                wormhole.SetActive(false);

                // Unity's Renderer.material gives this renderer its own material instance, so the
                // tint does not reach other objects that share the asset.
                Material mat = attackPlanet.GetComponent<Renderer>().material;
                mat.SetColor("_Color", curColor);
                // If the texture index is out of range or its slot is empty, the material keeps
                // whatever texture it already had.
                if (planetNum < textures.Length && textures[planetNum] != null)
                {
                    Texture tex = textures[planetNum];
                    mat.SetTexture("_MainTex", tex);
                }
            }
            else
            {
                wormhole.SetActive(true);
                attackPlanet.SetActive(false);
            }
        }

        void HidePlanet()
        {
            attackPlanet.SetActive(false);
            wormhole.SetActive(false);
        }

        void SetRing(int num)
        {
            
            int ringCount = 3;
            // Multiples of three hide the ring. Any other value tilts it by num degrees on x,
            // positive for even and negative for odd, plus num%15 on z. Num 4 adds (4, 0, 4), num
            // 7 adds (-7, 0, 7) and num 16 adds (16, 0, 1).
            if (num % ringCount == 0)
            {
                ring.SetActive(false);
            }
            else
            {
                ring.SetActive(true);
                int code = 2;
                int flip = (num % code == 0) ? 1 : -1;
                ring.transform.localEulerAngles = startRingRotation + new Vector3(flip * num, 0, num % 15);
            }
        }

        void SetDecorPosition(int num, PlanetType type)
        {
            if (type == PlanetType.NPC)
            {
                NPCBuildingsContainer.SetActive(true);
                opponentBuildingsContainer.SetActive(false);

                for (int i = 0; i < decorNPCBuildings.Count; i++)
                {
                    // Each building i is turned by num*i degrees on all three axes from its saved
                    // rotation. It then moves to saved position (num+i) modulo the count, which is
                    // a cyclic shift, so no two buildings share a spot. With 5 buildings and num
                    // 7, building 0 goes to position 2.
                    decorNPCBuildings[i].eulerAngles = decorRot[i] + Vector3.one * num*i;
                    decorNPCBuildings[i].position = decorPos[(num + i) % decorNPCBuildings.Count];
                }                
            }
            // For planet types other than NPC, Opponent and SelfOpponent, the containers keep
            // their current visibility.
            if (type == PlanetType.Opponent || type == PlanetType.SelfOpponent)
            {
                NPCBuildingsContainer.SetActive(false);
                opponentBuildingsContainer.SetActive(true);
                
                int size = BattleController.GetInstance().cannonTypes.Length;
            }
        }
    }


}
