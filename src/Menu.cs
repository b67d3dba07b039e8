/*
 * Builds the level map. Start collects the LevelButtons, stretches each connector line between
 * neighbouring buttons and hides the gameEnd marker. Init applies saved star counts, marks the
 * next level as current, and places the player and camera. After a level, SetCurrentButton
 * re-centres on the finished button and plays its star award when the saved count has improved. It
 * passes MenuPlayerRun as the callback only when the finished level is the latest reached and
 * another button follows. gameEnd appears instantly through ShowEnd or animated through
 * GameEndAni.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Menu : MonoBehaviour
{
    public Transform buttonContainer;
    public List<LevelButton> levelButtons = new List<LevelButton>();
    public Player menuPlayer;

    public Transform gameEnd;
    float y;

    public bool isMenuRun;

    Tween tw_gameEndMove;
    Tween tw_gameEndFade;
    void Start()
    {
        gameEnd.localScale = Vector3.zero;
        y = gameEnd.position.y;
        Color c = gameEnd.GetComponent<SpriteRenderer>().color;
        c.a = 0;
        gameEnd.GetComponent<SpriteRenderer>().color = c;
        // Indexed by direct child count, so the container's children and its LevelButtons must
        // correspond one to one; index i then stands for level i + 1.
        for (int i = 0; i < buttonContainer.childCount; i++)
        {
            LevelButton lb = buttonContainer.GetComponentsInChildren<LevelButton>()[i];
            levelButtons.Add(lb);
        }

        InitButtons();
    }

    void InitButtons()
    {

        // Starts at 1 because each line runs from the previous button's top circle to this
        // button's bottom circle. The sprite width becomes the distance, and it is rotated from +x
        // to the direction and placed at the top circle. With the top circle at (0,0) and the
        // bottom at (3,4), the width is 5 and the angle is about 53°.
        for (int i = 1; i < levelButtons.Count; i++)
        {
            LevelButton lbLast = levelButtons[i - 1];
            LevelButton lb = levelButtons[i];
            Vector3 circlePositionTop = lbLast.circleTop.transform.position;
            Vector3 circlePosition = lb.circleBottom.transform.position;

            Vector3 direction = circlePosition - circlePositionTop;

            SpriteRenderer sr = lb.line.transform.GetComponent<SpriteRenderer>();

            sr.size = new Vector2(Vector2.Distance(circlePosition, circlePositionTop), sr.size.y);
            Quaternion angle = Quaternion.FromToRotation(Vector3.right, direction);
            lb.line.transform.rotation = angle;
            lb.line.transform.position = circlePositionTop;
        }
    }

    public void Init()
    {
        ShowUIStarNum();

        // q is the number of levels with a saved record. Buttons 0..q-1 get their stars and button
        // q becomes current. If every button has a record, the player sits on the last one with
        // its number hidden.
        int q = GameManager.instance.save.level.Count;

        for (int i = 0; i < q; i++)
        {
            levelButtons[i].Init(GameManager.instance.save.level[i]);
        }

        if (q < levelButtons.Count)
        {
            levelButtons[q].SetCurrentLevel();
            menuPlayer.Init(levelButtons[q].transform.position);
        }
        else
        {
            menuPlayer.Init(levelButtons[q - 1].transform.position);
            levelButtons[q - 1].levelText.gameObject.SetActive(false);
        }

        Vector3 pos = GameManager.instance.mainCamera.transform.position;
        pos.y = menuPlayer.transform.position.y;
        // Keeps the camera from starting below y = 0.
        if (pos.y <= 0)
        {
            pos.y = 0;
        }
        GameManager.instance.InitCamera(pos.y);

        // True when the current button is the last one, so the end marker is shown right away.
        if (q + 1 == levelButtons.Count)
        {
            ShowEnd();
        }
    }

    void ShowUIStarNum()
    {
        int nowS = 0;

        for (int i = 0; i < GameManager.instance.save.level.Count; i++)
        {
            nowS += GameManager.instance.save.level[i];
        }

        // Three stars per button except one: with 11 buttons the maximum is 30, sent as
        // "earned@max", for example "12@30".
        int l = (levelButtons.Count - 1) * 3;

        UIManager.instance.ShowTakeStar(nowS + "@" + l);
    }

    /// <summary>
    /// Both levels are 1-based. The award plays only when is_complete is set and the saved stars
    /// beat the displayed count. Clicks are disabled first and restored by LevelButton when the
    /// sequence finishes.
    /// </summary>
    public void SetCurrentButton(int currentLevel, int nowLevel)
    {
        ShowUIStarNum();

        GameManager.instance.InitCamera(levelButtons[currentLevel - 1].transform.position.y);

        print("NowLevel:" + nowLevel);
        Vector3 pos = levelButtons[nowLevel - 1].transform.position;

        menuPlayer.Init(pos);

        Action callback;
        if (currentLevel == nowLevel)
        {
            if (nowLevel < levelButtons.Count)
            {
                callback = MenuPlayerRun;
            }
            else
            {
                callback = null;
            }

        }
        else
        {
            callback = null;
        }

        print("GameManager.instance.save.level:" + GameManager.instance.save.level.Count);
        if (GameManager.instance.is_complete)
        {
            if (GameManager.instance.save.level[currentLevel - 1] > levelButtons[currentLevel - 1].starNum)
            {
                CanClick(false);
                levelButtons[currentLevel - 1].ShowMenuStar(GameManager.instance.save.level[currentLevel - 1], callback);
            }

        }

    }

    /// <summary>
    /// Waits one frame before placing the player.
    /// </summary>
    IEnumerator SetPlayer(Vector3 pos)
    {
        yield return null;
        menuPlayer.Init(pos);
    }

    void MenuPlayerRun()
    {
        menuPlayer.MenuRunReady();
        isMenuRun = true;
    }

    /// <summary>
    /// Toggles only the first nowLevel buttons; later ones are left as they are.
    /// </summary>
    public void CanClick(bool b)
    {

        for (int i = 0; i < GameManager.instance.nowLevel; i++)
        {
            levelButtons[i].CanClick(b);
        }

    }

    /// <summary>
    /// Fades in while scaling from zero (set in Start) to 1.2 over 0.5 s, settles back to 1, then
    /// bobs.
    /// </summary>
    public void GameEndAni()
    {
        tw_gameEndFade = gameEnd.GetComponent<SpriteRenderer>().DOFade(1, 0.5f);
        tw_gameEndMove = gameEnd.DOScale(new Vector3(1.2f, 1.2f, 1.0f), 0.5f).OnComplete(
            delegate ()
            {
                tw_gameEndMove = gameEnd.DOScale(new Vector3(1f, 1.0f, 1.0f), 0.5f).OnComplete(GameEndMoveY);
            });
    }

    /// <summary>
    /// Endless bob of ±0.02 around the y recorded in Start, 1 s each way.
    /// </summary>
    void GameEndMoveY()
    {
        tw_gameEndMove = gameEnd.DOMoveY(y + 0.02f, 1).OnComplete(delegate ()
        {
            tw_gameEndMove = gameEnd.DOMoveY(y - 0.02f, 1).OnComplete(GameEndMoveY);
        });
    }

    /// <summary>
    /// Instant full size and opacity, then the same bob.
    /// </summary>
    void ShowEnd()
    {
        gameEnd.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        Color c = gameEnd.GetComponent<SpriteRenderer>().color;
        c.a = 1;
        gameEnd.GetComponent<SpriteRenderer>().color = c;
        GameEndMoveY();
    }
}
