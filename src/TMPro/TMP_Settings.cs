/*
 * Holds references to a font asset, a sprite asset and a style sheet, and has no behavior of its
 * own.
 */
using UnityEngine;

namespace TMPro
{
    [System.Serializable]
    public class TMP_Settings : ScriptableObject
    {
        public TextMeshProFont fontAsset;
        public SpriteAsset spriteAsset;
        public TMP_StyleSheet styleSheet;
    }
}
