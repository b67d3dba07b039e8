/*
 * Lays the child enemies out in a row across the screen width and scrolls them sideways every
 * frame, wrapping each one that leaves the far edge back behind the row. Init runs once in Start
 * and fixes the layout, the wrap target and the spacing; Move then reuses those values each frame.
 * Speed's sign picks the direction, and its size also sets each child's animation speed.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyHorizontal : EnemyBase
{
    public List<EnemyItem> enemyList = new List<EnemyItem>();
    [Tooltip("移动速度，+ 向右移动，- 向左移动")]
    public float speed = 0.5f;
    int count;
    float width;
    float x1;
    float x2;
    Vector3 endPos;
    Vector3 starPos;
    float average;

    void Start()
    {
        Init();
    }

    void Update()
    {
        Move();
    }

    void Init()
    {
        // With no children, Init leaves count at 0, so Move's loop never runs.
        count = transform.childCount;
        if (count < 1)
        {
            return;
        }
        // x1 is the world x of the screen's left edge; x2 is the right bound taken from
        // GameManager.
        x1 = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
        x2 = GameManager.instance.screenV3.x;
        for (int i = 0; i < count; i++)
        {
            GetComponentsInChildren<EnemyItem>()[i].AnimationSpeed(Mathf.Abs(speed));
            enemyList.Add(GetComponentsInChildren<EnemyItem>()[i]);
            // width ends as the widest child collider, so every item is placed and wrapped half
            // that width past the screen edges.
            if (enemyList[i].GetComponent<BoxCollider2D>().size.x > width)
            {
                width = enemyList[i].GetComponent<BoxCollider2D>().size.x;
            }
        }
        // Moving left, item 0 sits just past the left edge and the last item just past the right
        // edge, so item 0 wraps on its first frame.
        if (speed < 0)
        {
            Vector3 v3 = transform.position;
            v3.x = x1 - width / 2;
            enemyList[0].transform.position = v3;
            starPos = v3;

            Vector3 v32 = transform.position;
            v32.x = x2 + width / 2;
            enemyList[count - 1].transform.position = v32;
            // Spacing between items; a single child has none and wraps straight back to its entry
            // edge. Example: x1 -3, x2 3, width 1, count 4 gives (3.5 - -3.5) / 3 = 2.33.
            average = count > 1 ? (v32.x - v3.x) / (count - 1) : 0;
            endPos = v32;
            // The wrap target lies one spacing beyond the far edge, keeping wrapped items evenly
            // spaced behind the row.
            endPos.x += average;
            // Middle items step one spacing from their predecessor, filling the row between the
            // two end items.
            for (int i = 1; i < count - 1; i++)
            {
                Vector3 v33 = enemyList[i - 1].transform.position;
                v33.x += average;
                enemyList[i].transform.position = v33;
            }
        }
        else
        {
            // Moving right or at zero speed, the layout is mirrored: item 0 starts at the right
            // edge and the row steps leftward.
            Vector3 v3 = transform.position;
            v3.x = x2 + width / 2;
            enemyList[0].transform.position = v3;
            starPos = v3;

            Vector3 v32 = transform.position;
            v32.x = x1 - width / 2;
            enemyList[count - 1].transform.position = v32;
            average = count > 1 ? (v3.x - v32.x) / (count - 1) : 0;
            endPos = v32;
            endPos.x -= average;
            for (int i = 1; i < count - 1; i++)
            {
                Vector3 v33 = enemyList[i - 1].transform.position;
                v33.x -= average;
                enemyList[i].transform.position = v33;
            }

        }
    }

    void Move()
    {
        for (int i = 0; i < count; i++)
        {
            Vector3 v3 = enemyList[i].transform.position;
            // + 向右移动
            // - 向左移动
            v3.x += speed * Time.deltaTime;
            enemyList[i].transform.position = v3;
            if (speed > 0)
            {
                // Once an item passes the exit edge, it jumps to endPos at the entry side.
                if (enemyList[i].transform.position.x > x2 + width / 2)
                {
                    enemyList[i].transform.position = endPos;
                }
            }
            else
            {
                if (enemyList[i].transform.position.x < x1 - width / 2)
                {
                    enemyList[i].transform.position = endPos;
                }
            }
        }
    }
}
