/*
 * Spins the child enemies around the parent Rombo's position and, on DestroySelf, flings them
 * outward while fading them before destroying this object. Start needs a Rombo on this object or a
 * parent, since its transform becomes the pivot.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class EnemyRotate : EnemyBase
{
    public List<EnemyItem> enemies = new List<EnemyItem>();
    public float rotSpeed = -2;
    Transform rotatePoint;
    bool isRun = true;
    Tween tween;
    Vector3 destroyPos;
    public float r = 1;

    void Start()
    {
        rotatePoint = GetComponentInParent<Rombo>().transform;
        for (int i = 0; i < transform.childCount; i++)
        {
            EnemyItem enemyItem = GetComponentsInChildren<EnemyItem>()[i];
            enemyItem.AnimationSpeed(Mathf.Abs(rotSpeed));
            enemies.Add(enemyItem);
        }
    }

    void Update()
    {
        if (isRun)
        {
            foreach (var item in enemies)
            {
                // rotSpeed is degrees per frame around the z axis, not scaled by frame time.
                item.transform.RotateAround(rotatePoint.position, new Vector3(0, 0, 1), rotSpeed);
            }
        }
    }

    public override void DestroySelf()
    {
        isRun = false;
        foreach (var item in enemies)
        {
            item.GetComponent<Collider2D>().enabled = false;
            // The push direction runs from the pivot to each item, so items scatter away from the
            // centre.
            destroyPos = item.transform.position - rotatePoint.position;
            item.GetComponent<Rigidbody2D>().AddForce(destroyPos.normalized * 500);
            // Each item fades over one second; the first fade to finish destroys this object
            // together with its children.
            tween = item.transform.GetComponent<SpriteRenderer>().DOFade(0, 1).OnComplete(() =>
              {
                  Destroy(gameObject);
              });
        }
    }

    private void OnDestroy()
    {
        // Only the last created tween is kept here and killed.
        if (tween != null)
        {
            tween.Kill();
        }
    }
}
