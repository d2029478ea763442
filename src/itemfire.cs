/*
 * Moves a fired item according to typeItemFire and asks zumagame to destroy the sphere it hits,
 * using RadiusBoom. setfireitem must supply zuma and target first. The default type is a beam: its
 * y scale grows with Curent, and a 2D ray of that length along transform.up tests layerSphera each
 * frame. Types 1 and 2 fly upward and cast a 3D ray forward; a hit counts only if its parent is
 * goZonaBalls. On a hit, type 1 spawns the effect and keeps flying, while type 2 spawns it and
 * removes itself.
 */
using UnityEngine;

public class itemfire : MonoBehaviour {

	public int  typeItemFire; 
	public float speed = 1;
	public int RadiusBoom;
	public float Distance;

	public LayerMask layerSphera;
	public GameObject effectDestroy;

	float Curent;
	Vector3 v3Temp;
	GameObject target;
	GameObject zuma;

	Vector3 vSetGetVector3(float x,float y,float z)
	{
		v3Temp.x = x;
		v3Temp.y = y;
		v3Temp.z = z;
		return v3Temp;
	}
	public void setfireitem(GameObject pZuma, GameObject pTarget, int Radius)
	{
		zuma        = pZuma;
		target      = pTarget;
		RadiusBoom  = Radius;
	}
	void Start () 
	{
		Curent = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(typeItemFire)
		{
			default:
				Curent += Time.deltaTime * speed;
				// Only y follows Curent, so the beam lengthens at speed units per second while its
				// width stays the same.
				transform.localScale = vSetGetVector3(transform.localScale.x,Curent, transform.localScale.z);
				RaycastHit2D hit = Physics2D.Raycast(transform.position,transform.up, Curent, layerSphera);
		
				if (hit && hit.transform)
				{
					zuma.GetComponent<zumagame>().DestroySelectSphera(hit.transform, RadiusBoom);
				}

				// With a Distance of 5, the beam is destroyed once Curent passes 10.
				if (Curent > Distance * 2)
				{
					Curent = Distance;
					Destroy(gameObject);
				}
			break;

			case 1:
				// Without a target, the projectile does not move and casts no ray.
				if (target == null)return;

				transform.Translate(Vector3.up  * Time.deltaTime * speed);
				RaycastHit hitTest = new RaycastHit();

				if (Physics.Raycast(transform.position, Vector3.forward, out hitTest, 2.0f))
				{
					if (zuma.GetComponent<zumagame>().goZonaBalls.transform == hitTest.transform.parent)
					{
						zuma.GetComponent<zumagame>().DestroySelectSphera(hitTest.transform, RadiusBoom);
						Instantiate(effectDestroy, vSetGetVector3(transform.position.x,transform.position.y + 0.5f,transform.position.z), transform.rotation);
					}
					Debug.Log("Hits" + hitTest.transform.name);	
					
				}
			
				break;

			case 2:
				if (target == null)return;
				
				transform.Translate(Vector3.up  * Time.deltaTime * speed);
				RaycastHit hitTest2 = new RaycastHit();
				
				if (Physics.Raycast(transform.position, Vector3.forward, out hitTest2, 2.0f))
				{
					if (zuma.GetComponent<zumagame>().goZonaBalls.transform == hitTest2.transform.parent)
					{
						zuma.GetComponent<zumagame>().DestroySelectSphera(hitTest2.transform, RadiusBoom);
						DestroyEffect();
					}
				}
				
				
				break;
		}
	}
	void DestroyEffect()
	{
		Instantiate(effectDestroy, vSetGetVector3(transform.position.x,transform.position.y + 0.5f,transform.position.z), transform.rotation);
		Destroy(gameObject);
	}
}
