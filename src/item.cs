/*
 * Runs a reload cooldown on a button item. SetFireReload starts it, showing the "text" and
 * "shadow" children and dimming the sprite to half opacity. Update then counts timeReload toward
 * 100, showing the whole percentage on both labels and raising the sprite's alpha. At 100,
 * setReload plays the first sound, hides the labels, restores full colour and replays the parent's
 * "buttonscale" animation. Start must find the children and the SpriteRenderer before these calls
 * use them.
 */
using UnityEngine;

public class item : MonoBehaviour
{

	public float timeReload;
	public float scaletimeReload = 1;
	public bool  yesReload;
	public bool  yesFire;

	public AudioClip[] Sound;

	Transform text;
	Transform shadow;

	SpriteRenderer sr;
	Color cTemp;

	public void initItem()
	{
		timeReload = 0;
		scaletimeReload = 1;
		yesReload = false;
		yesFire = true;

		if (text)
		{
			text.gameObject.SetActive(false);
		}
		if (shadow)
		{
			shadow.gameObject.SetActive(false);
		}
		if (sr)
		{
			sr.color    = vSetColor(1, 1, 1, 1);
		}
	}
	void Start () 
	{
		text = transform.gameObject.transform.FindChild("text");
		shadow = transform.gameObject.transform.FindChild("shadow");
		sr = GetComponent<SpriteRenderer>();

		initItem();
	
	}


	void setReload()
	{
		AudioSource.PlayClipAtPoint(Sound[0],transform.position);
		
		yesFire     = true;
		text.gameObject.SetActive(false);
		shadow.gameObject.SetActive(false);
		sr.color    = vSetColor(1, 1, 1, 1);

		transform.gameObject.transform.parent.GetComponent<Animator>().Play(Animator.StringToHash("buttonscale"));

	}
	void Update () 
	{
		// Counting runs only after SetFireReload has started a reload. It stops once setReload
		// sets yesFire again.
		if (!(yesReload && !yesFire))
			return;

		timeReload += Time.deltaTime * scaletimeReload;

		if (timeReload >= 100)
		{
			setReload();
		}
		else
		{
			int itime = (int)timeReload;

			text.GetComponent<TextMesh>().text  = string.Format("{0}%", itime);
			shadow.GetComponent<TextMesh>().text  = text.GetComponent<TextMesh>().text;

			// Alpha rises linearly: timeReload 0 gives 0.5, 50 gives 0.75, and 99 gives 0.995.
			float fAlfa = 0.5f + 0.005f * timeReload;
			if (fAlfa > 1) { fAlfa = 1;}
			sr.color    = vSetColor(1,1,1,fAlfa);

		}

	}
	/// <summary>
	/// Writes into the shared cTemp field and returns it. Color is a struct, so each caller
	/// receives its own value.
	/// </summary>
	Color vSetColor(float r,float g, float b, float a)
	{
		cTemp.r = r;
		cTemp.g = g;
		cTemp.b = b;
		cTemp.a = a;
		return cTemp;
	}
	public void SetFireReload(float fscaleTimeReload)
	{
		yesReload       = true;
		yesFire         = false;
		scaletimeReload = fscaleTimeReload;
		timeReload      = 0;
		text.gameObject.SetActive(true);
		shadow.gameObject.SetActive(true);
		sr.color    = vSetColor(1, 1, 1, 0.5f);

		transform.gameObject.transform.parent.GetComponent<Animator>().Play(Animator.StringToHash("buttonscale"));

	}
}
