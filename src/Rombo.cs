/*
 * A stop the player lands on. Until reached it wobbles by a small random tilt. DoEnlarge then
 * hides its circle markers, starts the "isBoom" animation and removes its destroyable enemies.
 * Update waits for the "rombo" animation state to finish, after which StopEnlarge restores the
 * markers and restarts the wobble. Start gathers child enemies and any child Star. A star's
 * presence sets hasStar, which OnPlayerEnterEnemy spends once.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class Rombo : MonoBehaviour {

    public Animator rombo;
    private int rot;
    public bool isEnd = false;

    public GameObject circleBottom;
    public GameObject circleTop;

    private List<EnemyBase> enemies = new List<EnemyBase>();

    public ParticleSystem particle;

    public bool hasStar = false;
    public Star star;
    public Animator tapToWinOver;
    void Start()
    {
        // Random.Range with ints excludes the maximum, so this yields 0 or 1, giving a tilt
        // direction of -1 or 1 for this rombo.
        rot = Random.Range(0, 2) == 0 ? -1 : 1;

        // The enemy list is fixed at Start; enemies added later are not included.
        for (int i = 0; i < GetComponentsInChildren<EnemyBase>().Length; i++)
        {
            enemies.Add(GetComponentsInChildren<EnemyBase>()[i]);
        }

        // hasStar reflects whether a Star child existed at Start.
        star = GetComponentInChildren<Star>();
        if (star)
        {
            hasStar = true;
        }
        else
        {
            hasStar = false; 
        }
        if (tapToWinOver)
        {
            tapToWinOver.gameObject.SetActive(false);
        }
        DoTwRotation();
    }



    private void DoTwRotation()
    {
        // One duration between 0.9 and 1.2 s is drawn per cycle and used for both legs.
        float time = Random.Range(0.9f, 1.2f);

       // Tilts to 6 degrees in the chosen direction and back, then repeats until killed; twRot
       // holds whichever leg is running.
       twRot= rombo.transform.DORotate(new Vector3(0, 0,6*rot), time).OnComplete(()=> 

       {

          twRot= rombo.transform.DORotate(new Vector3(0, 0, 0), time).OnComplete(() =>
            {
                DoTwRotation();
            });
           
       });

    }
    private Tween twRot;
    private void StopTw()
    {
        if (twRot!=null)
        {
            twRot.Kill();
        }
        
        // Resets the tilt to upright, so a wobble stopped partway does not leave the rombo
        // leaning.
        rombo.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
    }

    public void DoEnlarge()
    {
        GameManager.instance.background.gameSound.DaodaSound();
        if (circleBottom)
        {
            circleBottom.SetActive(false);
        }
        if (circleTop)
        {
            circleTop.SetActive(false);
        }
        if (tapToWinOver)
        {
            tapToWinOver.gameObject.SetActive(true);
        }
        
        StopTw();
        // Also serves as the flag Update checks before calling StopEnlarge.
        rombo.SetBool("isBoom",true);
        DestroyEnemies();
        
    }

    private void StopEnlarge()
    {

        if (circleBottom)
        {
            circleBottom.SetActive(true);
        }
        if (circleTop)
        {
            circleTop.SetActive(true);
        }
        rombo.SetBool("isBoom", false);
        
        DoTwRotation();
        
    }

    private void DestroyEnemies()
    {
        if (enemies.Count>0)
        {
            foreach (var item in enemies)
            {
                // Only enemies flagged canDestroy are removed; the rest remain.
                if (item.canDestroy)
                {
                    item.DestroySelf();
                }
                
            }
        }

    }

    public void OnPlayerEnterEnemy()
    {
        if (hasStar)
        {
            star.OnPlayerEnterEnemy();
            // Cleared so the star is dismissed at most once.
            hasStar = false;
        }
    }
    
    void Update()
    {
        AnimatorStateInfo info= rombo.GetCurrentAnimatorStateInfo(0);
        // normalizedTime above 1 means the "rombo" state has played past its full length; isBoom,
        // cleared by StopEnlarge, keeps it to one call while the animator is still leaving the state.
        if (info.IsName("rombo")&&info.normalizedTime>1&&rombo.GetBool("isBoom"))
        {
            StopEnlarge();
        }    
    }

    public void TapToWinAni()
    {
        if (tapToWinOver)
        {
            // Sets isOver on the end animator; nothing happens when none is assigned.
            tapToWinOver.SetBool("isOver",true);
        }
    }

    private void OnDestroy()
    {
        if (twRot!=null)
        {
            twRot.Kill();
        }
    }
}
