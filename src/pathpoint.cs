/*
 * Path node that holds its occupying sphere, a direction flag and a speed. Init, which Start also
 * calls, clears all three.
 */
using UnityEngine;

public class pathpoint : MonoBehaviour
{
    public GameObject sphera;
    public bool       direction;
    public float      mSpeed;

    public void Init()
    {
        direction   = false;
        mSpeed      = 0;
        sphera      = null;
    }

    void Start()
    {
        Init();
    }
}
