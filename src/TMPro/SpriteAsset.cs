/*
 * Stores a sprite sheet texture, its material and per-sprite information as an asset. When Unity
 * validates it, the asset reports the change through the sprite-asset event.
 */
using UnityEngine;
using System.Collections.Generic;


namespace TMPro
{
    public class SpriteAsset : ScriptableObject
    {
        public Texture spriteSheet;

        public Material material;

        /// <summary>
        /// Information about each sprites contained in the sprite sheet.
        /// </summary>
        public List<SpriteInfo> spriteInfoList;

        private List<Sprite> m_sprites;


        void OnEnable()
        {
        }


        public void AddSprites(string path)
        {
        }


        void OnValidate()
        {
            // Unity calls OnValidate after inspector edits, so listeners hear about each change
            // along with this asset.
            TMPro_EventManager.ON_SPRITE_ASSET_PROPERTY_CHANGED(true, this);
        }
    }
}
