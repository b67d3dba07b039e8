/*
 * Holds a level's number, finds its GamePlaces child, and reads the outline points of its
 * PolygonCollider2D on Start.
 */
using UnityEngine;

public class Level : MonoBehaviour {
    public int levelNum;

    public GamePlaces gamePlaces;
    private Vector2[] areas;


    void Start()
    {
        gamePlaces = GetComponentInChildren<GamePlaces>();
        areas = transform.GetComponent<PolygonCollider2D>().points;
          
    } 
}
