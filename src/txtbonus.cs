/*
 * Fades the TextMesh's alpha by 0.3 per second and destroys the object once the alpha drops below
 * zero.
 */
using UnityEngine;

public class txtbonus : MonoBehaviour {
	TextMesh txMesh;
	Color    nColor;
	void Start () {
		txMesh = GetComponent<TextMesh>();
		nColor = txMesh.color;
	
	}
	void Update () {
		if (txMesh)
		{
			nColor.a -= 0.3f * Time.deltaTime;

			if (nColor.a < 0)
			{
				Destroy(gameObject);
			}
			else
			{
				txMesh.color = nColor;
			}

		}

	}
}
