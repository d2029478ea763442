// Stand-in of the TextMesh Pro classes that src/ uses and doesn't hold (not the package's code): a text
// component, the event manager that hands a sprite asset change on to its listeners, and asset types.
using UnityEngine;

namespace TMPro
{
	public class TextMeshPro : Component
	{
		public string text;
		public Color color = Color.white;
	}

	public static class TMPro_EventManager
	{
		public static readonly FastAction<bool, Object> SPRITE_ASSET_PROPERTY_EVENT = new FastAction<bool, Object>();

		public static void ON_SPRITE_ASSET_PROPERTY_CHANGED(bool isChanged, Object obj)
		{
			SPRITE_ASSET_PROPERTY_EVENT.Call(isChanged, obj);
		}
	}

	public class TextMeshProFont : ScriptableObject { }
	public class TMP_StyleSheet : ScriptableObject { }
	public class SpriteInfo { }
}
