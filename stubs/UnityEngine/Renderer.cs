// Stands in for the Unity engine's Renderer: holds its values, draws nothing.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public bool castShadows = true;
        public bool receiveShadows = true;
        private Material sharedMaterialValue;
        [NonSerialized]
        private bool instanced;

        public Material sharedMaterial
        {
            get { return sharedMaterialValue; }
            set { sharedMaterialValue = value; instanced = false; }
        }

        public Material material
        {
            get
            {
                if (!instanced)
                {
                    sharedMaterialValue = sharedMaterialValue != null ? new Material(sharedMaterialValue) : new Material();
                    instanced = true;
                }
                return sharedMaterialValue;
            }
            set { sharedMaterialValue = value; instanced = true; }
        }
    }
}
