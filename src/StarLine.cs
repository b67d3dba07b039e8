/*
 * Moves along its own right axis at speed units per second and destroys itself after two seconds.
 */
using UnityEngine;

public class StarLine : MonoBehaviour {

    public float speed;

	void Start () {
        Destroy(gameObject, 2f);
	}

	void Update () {
        transform.Translate(Vector3.right * Time.deltaTime * speed);
	}
}
