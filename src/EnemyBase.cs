/*
 * Base class for enemy groups; subclasses override DestroySelf to remove themselves.
 */
using UnityEngine;

public class EnemyBase : MonoBehaviour
{
    public bool canDestroy = true;

    void Start()
    {

    }

    void Update()
    {

    }

    public virtual void DestroySelf() { }
}
