/*
 * Applies speedRotate once and then zeroes it, so the sphere turns only in frames where the value
 * was set beforehand. With sprites it steps a frame index, and without them it rotates about the y
 * axis.
 */
using UnityEngine;

public class scsphera : MonoBehaviour
{
    public float timespeedRotate;
    public float speedRotate;
    public Sprite[] sp;
    public float frame;
    void Start()
    {
        speedRotate     = 0;
        frame           = 0;
        timespeedRotate = 0.07f;
    }
    void Update()
    {
        if (sp.Length > 0)
        {
            // With speedRotate at 10, the index advances 0.7 per frame.
            frame += speedRotate * timespeedRotate;

            int i = (int)frame % sp.Length;

            if (i >= sp.Length || i < 0) { i = 0;}

            transform.GetComponent<SpriteRenderer>().sprite = sp[i];
        }
        else
        {
            transform.Rotate(Vector3.up * speedRotate);
        }
        speedRotate = 0;
    }
}
