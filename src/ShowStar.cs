/*
 * Shortly after Start, spawns five StarLine copies under UIManager's transform at this object's
 * world position, each turned to a random z angle and given speed 3000.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShowStar : MonoBehaviour {

    public StarLine star_line;
    List<GameObject> starLines = new List<GameObject>();
    void Start()
    {
        Invoke("ShootStarLine", 0.1f);
    }

    void Update()
    {

    }

    void ShootStarLine()
    {
        for (int n = 0; n < 5; n++)
        {
            // Integer Range excludes its upper bound, giving a whole angle from 0 to 359.
            Vector3 rota = new Vector3(0f, 0f, Random.Range(0, 360));
            StarLine line = Instantiate(star_line);
            line.speed = 3000;
            // Parenting with false keeps local values; the world position is set next.
            line.transform.SetParent(UIManager.instance.transform, false);
            line.transform.position = transform.position;
            line.transform.Rotate(rota);
        }
    }
}
