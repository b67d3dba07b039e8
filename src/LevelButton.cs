/*
 * Drives one level node on the menu map: a clickable sprite that shows locked, unlocked, pressed
 * or current states plus the stars earned for that level. Menu calls Init, SetCurrentLevel,
 * ShowMenuStar and CanClick. ShowMenuStar rebuilds the stars and, for 1 to 3 stars, animates them
 * in through coroutines and tweens. The final step, DoMoveStars or RunCalled, then hands control
 * back through the stored CallBack. If no CallBack is stored, DoMoveStars re-enables menu clicks
 * instead. starList, starNum and CallBack are shared between these steps. OnDestroy kills each
 * tween kept in a field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public Sprite downSp;
    public Sprite upSp;
    public Sprite unSp;
    public Text levelText;
    public int levelNum;
    Collider2D collider2;
    public GameObject line;
    public GameObject circleTop;
    public GameObject circleBottom;
    Animator animator;
    /// <summary>
    /// Stars currently displayed. Start sets it to -1 until Init or ShowMenuStar assigns it, and
    /// Menu compares saved stars against it to decide whether to play the award animation.
    /// </summary>
    public int starNum;
    public Transform starPos1;
    public Transform starPos2;
    public Transform starPos3;
    public Transform allStarPos;
    public MenuStar menuStarPrefab;
    public GameObject initStarPrefab;
    /// <summary>
    /// Resting world position of the star group, captured in Start. The bob tween moves around it,
    /// and ShowMenuStar snaps back to it before rebuilding.
    /// </summary>
    Vector3 allStarPosV3;
    /// <summary>
    /// Every star object under this button, static or animated, so a redraw can destroy them all.
    /// </summary>
    List<GameObject> starList = new List<GameObject>();
    /// <summary>
    /// time1 is the pause before a star flies to its slot; time2 is the flight duration.
    /// </summary>
    float time1 = 0.5f;
    float time2 = 0.4f;
    /// <summary>
    /// Marks the final node. It is never clickable, and finishing its enlarge animation starts
    /// Menu's end animation instead of the play text.
    /// </summary>
    public bool isEnd;
    public GameObject playText;
    Tween tween1;
    Tween tween2;
    /// <summary>
    /// Continuation stored by ShowMenuStar and run once the star sequence finishes.
    /// </summary>
    Action CallBack;

    Tween tween3;
    Tween tween4;

    Tween tween5;
    Tween tween6;
    Tween starsPosTw;

    Tween playTextTw;

    /// <summary>
    /// Resting y of the play text, recorded when it is shown; its bob moves ±0.02 around this
    /// value.
    /// </summary>
    float playText_y;

    void Awake()
    {
        collider2 = transform.GetComponent<Collider2D>();

    }

    // Start is called before the first frame update
    void Start()
    {
        playText.SetActive(false);
        starNum = -1;
        animator = spriteRenderer.transform.GetComponent<Animator>();
        levelText.text = levelNum.ToString();
        allStarPosV3 = allStarPos.position;
        SetState(false);
    }

    /// <summary>
    /// Restores saved stars without animation. The idle bob starts only if at least one star object
    /// was created.
    /// </summary>
    public void Init(int starnum)
    {
        starNum = starnum;
        SetState(true);
        InitStars();
        if (starList.Count > 0)
        {
            DoStarsTW();
        }
    }

    /// <summary>
    /// For normal buttons b chooses locked (false) or unlocked (true) for the sprite, number label
    /// and collider. The end button always shows the unlocked sprite with no label and no collider.
    /// In both cases the connector line fades in only when b is true and a line exists.
    /// </summary>
    public void SetState(bool b)
    {

        if (!isEnd)
        {

            collider2.enabled = b;
            levelText.gameObject.SetActive(b);
            spriteRenderer.sprite = b == false ? unSp : upSp;
        }
        else
        {
            spriteRenderer.sprite = upSp;
            levelText.gameObject.SetActive(false);
            collider2.enabled = false;
        }
        if (b && line)
        {
            tween1 = line.GetComponent<SpriteRenderer>().DOFade(1, 0.5f);

        }
    }

    public void SetCurrentLevel()
    {
        SetState(true);
        levelText.gameObject.SetActive(false);
        ShowPlayText(true);
    }

    /// <summary>
    /// Places static stars for the saved count; counts outside 0–3 create nothing.
    /// </summary>
    void InitStars()
    {
        switch (starNum)
        {
            case 0:

                break;
            case 1:
                CreateInitStar(starPos1);
                break;
            case 2:
                CreateInitStar(starPos2);
                CreateInitStar(starPos3);
                break;
            case 3:
                CreateInitStar(starPos1);
                CreateInitStar(starPos2);
                CreateInitStar(starPos3);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// SetParent with worldPositionStays false leaves the star at the slot's local origin.
    /// </summary>
    void CreateInitStar(Transform pos)
    {
        GameObject star = Instantiate(initStarPrefab, Vector3.zero, Quaternion.identity);
        star.transform.SetParent(pos, false);
        starList.Add(star);
    }

    // Update is called once per frame
    void Update()
    {
        // Polls the base animator layer. Once btnLevelScal has played past its end (normalized
        // time above 1), the button is restored.
        AnimatorStateInfo animatorInfo = animator.GetCurrentAnimatorStateInfo(0);

        if (animatorInfo.IsName("btnLevelScal") && animatorInfo.normalizedTime > 1.0f)
        {
            //执行某些动画完成后的逻辑
            StopEnlarge();
        }

    }

    /// <summary>
    /// Hides the circles, shows the unlocked sprite and sets isBoom. Update then notices when the
    /// enlarge clip finishes and calls StopEnlarge.
    /// </summary>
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
        spriteRenderer.sprite = upSp;

        animator.SetBool("isBoom", true);
    }

    /// <summary>
    /// Clears isBoom and brings the circles back with the label hidden. The end button then
    /// triggers Menu.GameEndAni; any other button shows the play text.
    /// </summary>
    void StopEnlarge()
    {
        if (circleBottom)
        {
            circleBottom.SetActive(true);

        }
        if (circleTop)
        {
            circleTop.SetActive(true);
        }
        SetState(true);
        levelText.gameObject.SetActive(false);
        animator.SetBool("isBoom", false);

        if (isEnd)
        {
            GameManager.instance.menu.GameEndAni();
        }
        else
        {
            ShowPlayText(true);
        }
    }

    public void ShowLevelText()
    {
        Color c = levelText.color;
        c.a = 0;
        levelText.color = c;
        levelText.gameObject.SetActive(true);
        tween2 = levelText.DOFade(1, 0.5f);
    }

    /// <summary>
    /// Cancels the bob and resets the group position. It destroys existing stars in reverse so
    /// removal doesn't shift items still to visit, stores the callback, then runs the 1–3 star
    /// sequence. For any other count no animation runs, so RunCalled is scheduled after 0.5 s to
    /// still deliver the callback.
    /// </summary>
    public void ShowMenuStar(int starNumber, Action called = null)
    {
        starNum = starNumber;

        if (starsPosTw != null)
        {
            starsPosTw.Kill();
        }
        allStarPos.position = allStarPosV3;

        for (int i = starList.Count - 1; i >= 0; i--)
        {
            GameObject st = starList[i];
            starList.Remove(st);
            Destroy(st);
        }

        CallBack = called;

        switch (starNumber)
        {
            case 0:

                break;
            case 1:
                OneStar();
                break;
            case 2:
                TwoStar();
                break;
            case 3:
                ThreeStar();
                break;
            default:
                break;
        }

        if (starNumber < 1 || starNumber > 3)
        {
            Invoke("RunCalled", 0.5f);
        }

    }

    /// <summary>
    /// Runs only when a callback was supplied; the play text is hidden afterwards.
    /// </summary>
    void RunCalled()
    {
        if (CallBack != null)
        {
            CallBack();
            ShowPlayText(false);
        }
    }

    /// <summary>
    /// Each new star appears at slot 1 with sound, a screen shake and a UI flash, and is tracked in
    /// starList.
    /// </summary>
    MenuStar CreateStar()
    {
        GameManager.instance.background.gameSound.SuccessStarSound();
        MenuStar star = Instantiate(menuStarPrefab);
        star.transform.SetParent(allStarPos.transform, false);
        star.transform.position = starPos1.position;
        star.PlayAni();
        GameManager.instance.ShakeScreen(3f);
        UIManager.instance.ShanYellow();

        starList.Add(star.gameObject);

        return star;
    }

    /// <summary>
    /// The single star stays at slot 1; DoMoveStars follows after 0.6 s.
    /// </summary>
    void OneStar()
    {
        CreateStar();
        Invoke("DoMoveStars", 0.6f);

    }

    void TwoStar()
    {
        MenuStar star = CreateStar();
        StartCoroutine(TwoStarMove1(star, starPos2.position));
    }

    void ThreeStar()
    {
        MenuStar star = CreateStar();
        StartCoroutine(ThreeStarMove1(star, starPos2.position));
    }

    /// <summary>
    /// The first star waits time1, then flies to slot 2 over time2 while a second star spawns at
    /// slot 1. The second star then waits and flies to slot 3, and its arrival calls DoMoveStars.
    /// With the defaults the sequence ends at about 0.5 + 0.5 + 0.4 = 1.4 s.
    /// </summary>
    IEnumerator TwoStarMove1(MenuStar star, Vector3 moveToPos)
    {
        yield return new WaitForSeconds(time1);

        tween3 = star.transform.DOMove(moveToPos, time2);

        MenuStar star1 = CreateStar();

        StartCoroutine(TwoStarMove2(star1, starPos3.position));
    }

    IEnumerator TwoStarMove2(MenuStar star, Vector3 moveToPos)
    {
        yield return new WaitForSeconds(time1);

        tween4 = star.transform.DOMove(moveToPos, time2).OnComplete(DoMoveStars);

    }

    IEnumerator ThreeStarMove1(MenuStar star, Vector3 moveToPos)
    {
        yield return new WaitForSeconds(time1);

        tween5 = star.transform.DOMove(moveToPos, time2);

        MenuStar star1 = CreateStar();

        StartCoroutine(ThreeStarMove2(star1, starPos3.position));
    }

    /// <summary>
    /// Same timing as the two-star case, but a third star is created at slot 1 when the second
    /// starts moving. DoMoveStars fires on the second star's arrival without waiting for the third.
    /// </summary>
    IEnumerator ThreeStarMove2(MenuStar star, Vector3 moveToPos)
    {
        yield return new WaitForSeconds(time1);

        tween6 = star.transform.DOMove(moveToPos, time2).OnComplete(DoMoveStars);

        CreateStar();

    }

    /// <summary>
    /// The end button stays unclickable whatever b is.
    /// </summary>
    public void CanClick(bool b)
    {
        if (!isEnd)
        {
            collider2.enabled = b;
        }
        else
        {
            collider2.enabled = false;
        }
    }

    /// <summary>
    /// With a callback the caller continues the flow; otherwise Menu re-enables the clicks that
    /// SetCurrentButton disabled. Either way the play text hides and the star bob begins.
    /// </summary>
    void DoMoveStars()
    {
        if (CallBack != null)
        {
            CallBack();
        }
        else
        {
            GameManager.instance.menu.CanClick(true);
        }
        ShowPlayText(false);
        DoStarsTW();
    }

    /// <summary>
    /// Endless bob: down 0.03 over 0.8 s, then up 0.03, then repeat. starsPosTw always refers to
    /// the live tween so it can be killed.
    /// </summary>
    void DoStarsTW()
    {
        starsPosTw = allStarPos.DOMoveY(allStarPosV3.y - 0.03f, 0.8f).OnComplete(
            delegate ()
            {
                starsPosTw = allStarPos.DOMoveY(allStarPosV3.y + 0.03f, 0.8f).OnComplete(DoStarsTW);
            });
    }


    /// <summary>
    /// Pressing or hovering shows the pressed sprite; exit and release restore the up sprite.
    /// </summary>
    void OnMouseDown()
    {
        spriteRenderer.sprite = downSp;
    }
    void OnMouseEnter()
    {
        spriteRenderer.sprite = downSp;
    }
    void OnMouseExit()
    {
        spriteRenderer.sprite = upSp;
    }

    void OnMouseUp()
    {
        spriteRenderer.sprite = upSp;
    }
    /// <summary>
    /// Records this level as GameManager's selected level, calls UIManager.ShowIsHudun(true) and
    /// plays the click sound.
    /// </summary>
    private void OnMouseUpAsButton()
    {
        GameManager.instance.levelNum = levelNum;
        UIManager.instance.ShowIsHudun(true);
        GameManager.instance.background.gameSound.ButtonSound();

    }
    void OnMouseDrag()
    {

    }

    /// <summary>
    /// True starts the text transparent, fades it in over 0.5 s, then bobs it. False acts only once
    /// a bob tween exists: it kills the bob, fades out over 0.5 s and then deactivates the text.
    /// </summary>
    void ShowPlayText(bool b)
    {
        if (b)
        {
            Color c = playText.GetComponent<SpriteRenderer>().color;
            c.a = 0;
            playText.GetComponent<SpriteRenderer>().color = c;
            playText.SetActive(true);
            playText_y = playText.transform.position.y;
            playText.GetComponent<SpriteRenderer>().DOFade(1, 0.5f).OnComplete(PlayTextDoMoveY);
        }
        else
        {
            if (playTextTw != null)
            {
                playTextTw.Kill();
                playText.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).OnComplete(
                delegate ()
                {
                    playText.SetActive(false);
                });
            }

        }
    }

    /// <summary>
    /// Endless bob: up 0.02 over 1 s, then down 0.02 over 1 s, repeating.
    /// </summary>
    void PlayTextDoMoveY()
    {
        playTextTw = playText.transform.DOMoveY(playText_y + 0.02f, 1).OnComplete(delegate ()
        {
            playTextTw = playText.transform.DOMoveY(playText_y - 0.02f, 1).OnComplete(PlayTextDoMoveY);
        });
    }

    /// <summary>
    /// Kills stored tweens so none keeps driving this object's transforms after destruction.
    /// </summary>
    void OnDestroy()
    {
        if (starsPosTw != null)
        {
            starsPosTw.Kill();
        }


        if (tween1 != null)
        {
            tween1.Kill();
        }
        if (tween2 != null)
        {
            tween2.Kill();
        }

        if (tween3 != null)
        {
            tween3.Kill();
        }
        if (tween4 != null)
        {
            tween4.Kill();
        }

        if (tween5 != null)
        {
            tween5.Kill();
        }
        if (tween6 != null)
        {
            tween6.Kill();
        }
        if (playTextTw != null)
        {
            playTextTw.Kill();
        }
    }
}
