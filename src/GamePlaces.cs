/*
 * Gathers the Rombo children of this object and draws line sprites between them as the player
 * moves from stop to stop. DrwaCirlePoint joins nowRombo's top circle to nextRomb's bottom circle,
 * so both fields must be set first, as Player.ReadyRun does. Each such line appears after a delay
 * by fading in. DrawEndCirlePoint instead grows one vertical line upward from the current top
 * circle while the player leaves the last stop. The latest fade tween is killed when this object
 * is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class GamePlaces : MonoBehaviour
{
    public List<Rombo> rombos = new List<Rombo>();

    public Rombo nowRombo;
    public Rombo nextRomb;

    public GameObject circlePointPrefab;

    public GameObject linePrefab;


    void Start()
    {
        Init();
       
    }

    private void Init()
    {
        // The list follows hierarchy order, and Player indexes it as the sequence of stops;
        // inactive children are not returned by GetComponentsInChildren.
        for (int i = 0; i < transform.GetComponentsInChildren<Rombo>().Length; i++)
        {
            Rombo rombo = transform.GetComponentsInChildren<Rombo>()[i];
            rombos.Add(rombo);
        }
    }

    void Update()
    {
      
    }

    public void DrwaCirlePoint()
    {
        Vector3 myPos = nowRombo.circleTop.transform.position;
        Vector3 nextPos = nextRomb.circleBottom.transform.position;

        Vector3 normal = nextPos - myPos;


        GameObject line =Instantiate(linePrefab);
        SpriteRenderer lineSr = line.transform.GetComponent<SpriteRenderer>();
        Color c = lineSr.color;
        c.a = 0;
        lineSr.color = c;
        // The sprite's width is stretched to the gap and its height kept; for example, circles 3
        // units apart give a width of 3.
        lineSr.size = new Vector2(Vector2.Distance(nextPos, myPos), lineSr.size.y);
        // Turns the sprite's right axis onto the gap direction, so the line extends from its pivot
        // at myPos toward the next circle.
        var rot = Quaternion.FromToRotation(Vector3.right, normal);
        line.transform.rotation = rot;
        line.transform.position = myPos;
        // With worldPositionStays false, the position and rotation set above are read as local to
        // this object.
        line.transform.SetParent(transform,false);
        StartCoroutine(Dofade(line));

    }

    /// <summary>
    /// Only the most recent fade is held, so OnDestroy can kill only that one.
    /// </summary>
    Tween tween;

    IEnumerator Dofade(GameObject go)
    {
        
        // The line stays fully transparent for 0.8 s, then fades to opaque over 0.5 s.
        yield return new WaitForSeconds(0.8f);
        tween= go.transform.GetComponent<SpriteRenderer>().DOFade(1, 0.5f);
    }

    /// <summary>
    /// Vector3.zero marks the value as unset; the first call latches nowRombo's top circle as the
    /// fixed start.
    /// </summary>
    private Vector3 endPos = Vector3.zero;

    private GameObject endLine;
    public void DrawEndCirlePoint(Vector3 pos)
    {
        if (endPos== Vector3.zero)
        {
            endPos = nowRombo.circleTop.transform.position;
        
        }
        Vector3 normal = pos - endPos;
        // The line is only created or resized while pos is above the start point; below it nothing
        // changes.
        if (pos.y> endPos.y)
        {
            if (!endLine)
            {
                endLine = Instantiate(linePrefab);

                var rot = Quaternion.FromToRotation(Vector3.right, normal);
                endLine.transform.position = endPos;
                // Fixed at 90 degrees around z, so the line always points straight up from endPos.
                endLine.transform.rotation = Quaternion.Euler(0, 0, 90);
                endLine.transform.SetParent(transform, false);
            }
           
            SpriteRenderer lineSr = endLine.transform.GetComponent<SpriteRenderer>();
            // The length tracks the distance to pos; for example, a player 2.5 units above endPos
            // gives a width of 2.5.
            lineSr.size = new Vector2(Vector2.Distance(pos, endPos), lineSr.size.y);
        }
        

    }

    private void OnDestroy()
    {
        if (tween!=null)
        {
            tween.Kill();
        }

    }
}
