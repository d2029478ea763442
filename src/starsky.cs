/*
 * Draws a scrolling starfield inside this object's BoxCollider2D. Start places numStar sets of
 * three star copies at random points in the box, at scales of 0.09, 0.15 and 0.2 times ScaleStar,
 * and parents them here. Update drifts each child toward the box's left edge at a speed set by its
 * scale band. When a star comes within 0.1 of that edge, it wraps to the right edge.
 */
using UnityEngine;

public class starsky : MonoBehaviour
{
    public GameObject star;
    public int        numStar;
    public float      speedStar = 4;
    public float      ScaleStar = 1;
    Vector2           size_zona_star;
    Vector3           target;
    Vector3           start;

    Vector3 v3Temp;

    Vector3 vSetVector3(float x,float y,float z)
    {
        v3Temp.x = x;
        v3Temp.y = y;
        v3Temp.z = z;

        return v3Temp;
    }
	
    void Start()
    {
        // Requires a BoxCollider2D. Its size sets both the spawn area and the wrap distance.
        size_zona_star = GetComponent<BoxCollider2D>().size;
        // target is the box's bottom left corner, so stars spawn over the box.
        target.x = transform.position.x - size_zona_star.x * 0.5f;
        target.y = transform.position.y - size_zona_star.y * 0.5f;
        GameObject go;

        for (int i = 0; i < numStar; i++)
        {
            go = Instantiate(star, vSetVector3(target.x + Random.value * size_zona_star.x,
                                               target.y + Random.value * size_zona_star.y,
                                               transform.position.z), Quaternion.identity) as GameObject;
            go.transform.parent      = transform;
            go.transform.localScale  = vSetVector3(0.09f * ScaleStar, 0.09f * ScaleStar, 0.09f * ScaleStar);

            go = Instantiate(star, vSetVector3(target.x + Random.value * size_zona_star.x,
                                               target.y + Random.value * size_zona_star.y,
                                               transform.position.z), Quaternion.identity) as GameObject;
            go.transform.parent      = transform;
            go.transform.localScale  = vSetVector3(0.15f * ScaleStar, 0.15f * ScaleStar, 0.15f * ScaleStar);

            go = Instantiate(star, vSetVector3( target.x + Random.value * size_zona_star.x,
                                                target.y + Random.value * size_zona_star.y,
                                                transform.position.z), Quaternion.identity) as GameObject;
            go.transform.parent      = transform;
            go.transform.localScale  = vSetVector3(0.2f * ScaleStar, 0.2f * ScaleStar, 0.2f * ScaleStar);
        }
    }

    void Update()
    {
        // Only x is refreshed here, so moving the object sideways moves the wrap line along with
        // it.
        target.x  = transform.position.x - size_zona_star.x * 0.5f;

        foreach(Transform go in transform)
        {
            float fMov       = speedStar * Time.deltaTime;

            // With a ScaleStar of 1, the 0.09 stars move at speedStar, the 0.15 stars at 1.5 times
            // that, and the 0.2 stars at 3 times. This gives a parallax effect.
            if (go.localScale.x < 0.14f * ScaleStar)
            {
               go.transform.position  = Vector3.MoveTowards(go.transform.position, vSetVector3(target.x, go.transform.position.y, go.transform.position.z), fMov);
            }
            else
            if (go.localScale.x < 0.17f * ScaleStar)
            {
               go.transform.position  = Vector3.MoveTowards(go.transform.position, vSetVector3(target.x, go.transform.position.y, go.transform.position.z), fMov * 1.5f);
            }
            else
            if (go.localScale.x < 0.21f * ScaleStar)
            {
               go.transform.position  = Vector3.MoveTowards(go.transform.position, vSetVector3(target.x, go.transform.position.y, go.transform.position.z), fMov * 3);
            }
            else
            if (go.localScale.x < 8.0f * ScaleStar)
            {
                // Children outside the three drift bands but below 8 times ScaleStar spin in place
                // instead of drifting.
                go.transform.Rotate(Vector3.back * fMov * 100);
            }


            if (Mathf.Abs(go.transform.position.x - target.x) < 0.1f)
            {
                // target.x plus the box width is the right edge. Each wrap also pushes z forward
                // by this frame's step.
                go.transform.position = vSetVector3(target.x + size_zona_star.x, go.transform.position.y, go.transform.position.z + fMov);
            }
        }
    }
}
