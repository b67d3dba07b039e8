/*
 * Animates a pause overlay: OnPaused fades the backdrop to 0.6 alpha, slides the title image down
 * from above the screen and the three buttons up from below, staggering the buttons by 0.2 s, and
 * then keeps them bobbing. ContinuePlay reverses this, and the panel deactivates only after all
 * four move-out chains finish, counted through the shared count field. Init kills the six stored
 * tweens, hides the panel and parks each element off-screen at start positions that the move-out
 * tweens return to. Start wires the three button listeners; the menu choice goes through
 * UIManager.Guodu, which is handed GotoMenu.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;

public class GamePaused : MonoBehaviour
{
    /// <summary>
    /// Taken from this object's own Image in Start rather than set in the inspector.
    /// </summary>
    Image bg;
    public Image pausedImg;
    public Button playButton;
    public Button menuButton;
    public Button replayButton;

    /// <summary>
    /// Marker transforms whose y is both the resting point of each move-in and the centre of its
    /// bob.
    /// </summary>
    public Transform imgPos;
    public Transform playPos;
    public Transform menuPos;
    public Transform replayPos;

    /// <summary>
    /// Number of move-out chains finished since the last OnPaused; the fourth one hides the panel.
    /// </summary>
    int count;

    /// <summary>
    /// Off-screen parking positions computed in Init; the move-out tweens end here.
    /// </summary>
    Vector3 imgStartPos;
    Vector3 playStartPos;
    Vector3 menuStartPos;
    Vector3 replayStartPos;

    Tween playTW;
    Tween imgTW;
    Tween menuTW;
    Tween replayTW;
    /// <summary>
    /// Loops that run only on the play button, stored so Init and PlayBtnMoveOut can stop them.
    /// </summary>
    Tween playRotTW;
    Tween playScaleTW;

    // Use this for initialization
    void Start()
    {
        bg = transform.GetComponent<Image>();
        playButton.onClick.AddListener(ContinuePlay);
        menuButton.onClick.AddListener(ReturnToMenu);
        replayButton.onClick.AddListener(RePlay);
        // Init runs after the listeners are added and deactivates the panel, so it stays hidden
        // until something activates it and calls OnPaused.
        Init();

    }

    void Init()
    {
        if (playTW != null)
        {
            playTW.Kill(false);
        }

        if (imgTW != null)
        {
            imgTW.Kill(false);
        }

        if (replayTW != null)
        {
            replayTW.Kill(false);
        }

        if (menuTW != null)
        {
            menuTW.Kill(false);
        }

        if (playRotTW != null)
        {
            playRotTW.Kill(false);
        }

        if (playScaleTW != null)
        {
            playScaleTW.Kill(false);
        }
        gameObject.SetActive(false);
        Color c = bg.color;
        c.a = 0;
        bg.color = c;

        imgStartPos = pausedImg.transform.position;
        // Puts the image centre half its height above Screen.height, e.g. a screen height of 1920
        // and a rect height of 200 give y = 2020.
        imgStartPos.y = Screen.height + pausedImg.rectTransform.rect.size.y / 2;
        pausedImg.transform.position = imgStartPos;

        playStartPos = playButton.transform.position;
        // Places the button centre half its height below zero, e.g. a rect height of 150 gives y =
        // -75.
        playStartPos.y = -playButton.GetComponent<Image>().rectTransform.rect.size.y / 2;
        playButton.transform.position = playStartPos;

        menuStartPos = menuButton.transform.position;
        menuStartPos.y = -menuButton.GetComponent<Image>().rectTransform.rect.size.y / 2;
        menuButton.transform.position = menuStartPos;

        replayStartPos = replayButton.transform.position;
        replayStartPos.y = -replayButton.GetComponent<Image>().rectTransform.rect.size.y / 2;
        replayButton.transform.position = replayStartPos;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPaused()
    {
        // Resetting count here lets the next ContinuePlay count its four completions from zero.
        count = 0;
        BGFadeIn();
        PausedImgMoveIn();
        PlayBtnMoveIn();
        // Invoke calls by string name, so these names must match the methods exactly.
        Invoke("MenuBtnMoveIn", 0.2f);
        Invoke("ReplayBtnMoveIn", 0.4f);
    }

    public void ContinuePlay()
    {
        GameManager.instance.background.gameSound.ButtonSound();
        BGFadeOut();
        PausedImgMoveOut();
        PlayBtnMoveOut();
        // Exit order is play, then replay at 0.1 s, then menu at 0.2 s; the backdrop fade is not
        // counted, leaving four SelfDisenable calls.
        Invoke("ReplayBtnMoveOut", 0.1f);
        Invoke("MenuBtnMoveOut", 0.2f);
        
    }

    void ReturnToMenu()
    {
        GameManager.instance.background.gameSound.ButtonSound();
        // GotoMenu is passed as a callback, so the reset and scene change happen when Guodu
        // invokes it, not here.
        UIManager.instance.Guodu(GotoMenu);
    }

    void GotoMenu()
    {
        Init();
        // Init runs first, so the overlay is hidden and parked before the scene change.
        GameManager.instance.ChangeScence(false);
    }

    void RePlay()
    {
        GameManager.instance.background.gameSound.ButtonSound();
        // The reset waits 0.5 s, the same delay GameOver uses after GameManager.Replay.
        Invoke("Init", 0.5f);
        GameManager.instance.Replay();
    }

    void SelfDisenable()
    {
        count++;
        // Uses >= so extra completions past four still leave the panel hidden.
        if(count >= 4)
        {
            gameObject.SetActive(false);
        }
    }

    void BGFadeIn()
    {
        // The fade tweens are not stored, so Init and OnDestroy do not stop them.
        bg.DOFade(0.6f, 0.5f);
    }

    void BGFadeOut()
    {
        bg.DOFade(0, 0.5f);
    }

    /// <summary>
    /// The play button's rotation and scale loops keep their live tween in playRotTW and
    /// playScaleTW, so Init and PlayBtnMoveOut can kill them.
    /// </summary>
    void PlayBtnDOTw()
    {
        PlayBtnRotateDOTw();
        PlayBtnScaleDOTw();
    }

    void PlayBtnRotateDOTw()
    {
        // DORotate sets absolute z angles, so the button rocks between +4 and -4 degrees, 0.5 s
        // each way.
        playRotTW = playButton.transform.DORotate(new Vector3(0f, 0f, 4f), 0.5f).OnComplete(() =>
        {
            playRotTW = playButton.transform.DORotate(new Vector3(0, 0, -4), 0.5f).OnComplete(() =>
            {
                PlayBtnRotateDOTw();
            });
        });
    }

    void PlayBtnScaleDOTw()
    {
        // Pulses the scale between 1.01 and 0.99 every 0.25 s, a swing of 1 percent either side.
        playScaleTW = playButton.transform.DOScale(1.01f, 0.25f).OnComplete(() =>
        {
            playScaleTW = playButton.transform.DOScale(0.99f, 0.25f).OnComplete(() =>
            {
                PlayBtnScaleDOTw();
            });
        });
    }

    void PausedImgDOTw()
    {
        // Reads imgPos again on each cycle, so moving the marker shifts the bob; the range is 8
        // units either side.
        imgTW = pausedImg.transform.DOMoveY(imgPos.position.y + 8, 1f).OnComplete(() =>
        {
            imgTW = pausedImg.transform.DOMoveY(imgPos.position.y - 8, 1f).OnComplete(() =>
            {
                PausedImgDOTw();
            });
        });
    }

    void MenuBtnDOTw()
    {
        menuTW = menuButton.transform.DOMoveY(menuPos.position.y + 8, 1f).OnComplete(() =>
        {
            menuTW = menuButton.transform.DOMoveY(menuPos.position.y - 8, 1f).OnComplete(() =>
            {
                MenuBtnDOTw();
            });
        });
    }

    void ReplayBtnDOTw()
    {
        replayTW = replayButton.transform.DOMoveY(replayPos.position.y + 8, 1f).OnComplete(() =>
        {
            replayTW = replayButton.transform.DOMoveY(replayPos.position.y - 8, 1f).OnComplete(() =>
            {
                ReplayBtnDOTw();
            });
        });
    }

    void PausedImgMoveIn()
    {
        // Overshoots to 120 units below the marker, settles back over 0.8 s and starts bobbing
        // only after it arrives.
        imgTW = pausedImg.transform.DOMoveY(imgPos.position.y - 120, 0.6f).OnComplete(() =>
        {
            imgTW = pausedImg.transform.DOMoveY(imgPos.position.y, 0.8f).OnComplete(() =>
            {
                PausedImgDOTw();
            });
        });
    }

    void PausedImgMoveOut()
    {
        // The current stage is killed first so the bob cannot fight the exit; the exit tweens
        // themselves are not stored.
        if (imgTW != null)
        {
            imgTW.Kill(false);
        }
        // Dips 120 from the current y, then rises past the top to imgStartPos.y before counting a
        // completion.
        pausedImg.transform.DOMoveY(pausedImg.transform.position.y - 120, 0.3f).OnComplete(() =>
        {
            pausedImg.transform.DOMoveY(imgStartPos.y, 0.8f).OnComplete(() =>
            {
                SelfDisenable();
            });
        });
    }

    void PlayBtnMoveIn()
    {
        // Rotation and scale start at once and run during the slide; the play button gets no
        // vertical bob afterwards.
        PlayBtnDOTw();
        // Overshoots 120 units above playPos, then settles onto it; playTW ends at this second
        // stage.
        playTW = playButton.transform.DOMoveY(playPos.position.y + 120, 0.6f).OnComplete(() =>
         {
             playTW = playButton.transform.DOMoveY(playPos.position.y, 0.8f);
         });
    }

    void PlayBtnMoveOut()
    {
        // Stops the slide and both loops before exiting, because the rotation and scale would
        // otherwise keep running on a hidden button.
        if (playTW != null)
        {
            playTW.Kill(false);
        }

        if (playRotTW != null)
        {
            playRotTW.Kill(false);
        }

        if (playScaleTW != null)
        {
            playScaleTW.Kill(false);
        }

        // Lifts 120 from the current y, then drops to playStartPos.y below the screen.
        playButton.transform.DOMoveY(playButton.transform.position.y + 120, 0.3f).OnComplete(() =>
        {
            playButton.transform.DOMoveY(playStartPos.y, 0.8f).OnComplete(() =>
            {
                SelfDisenable();
            });
        });
    }

    void MenuBtnMoveIn()
    {
        // Same overshoot-and-settle as the play button, followed by a bob around menuPos.
        menuTW = menuButton.transform.DOMoveY(menuPos.position.y + 120, 0.6f).OnComplete(() =>
       {
           menuTW = menuButton.transform.DOMoveY(menuPos.position.y, 0.8f).OnComplete(() =>
          {
              MenuBtnDOTw();
          });
       });
    }

    void MenuBtnMoveOut()
    {
        // Killing menuTW ends whichever stage, slide or bob, is current.
        if (menuTW != null)
        {
            menuTW.Kill(false);
        }

       menuButton.transform.DOMoveY(menuButton.transform.position.y + 120, 0.3f).OnComplete(() =>
        {
           menuButton.transform.DOMoveY(menuStartPos.y, 0.8f).OnComplete(() =>
            {
                SelfDisenable();
            });
        });
    }

    void ReplayBtnMoveIn()
    {
        // Invoked 0.4 s after OnPaused; it ends in the bob around replayPos.
        replayTW = replayButton.transform.DOMoveY(replayPos.position.y + 120, 0.6f).OnComplete(() =>
        {
            replayTW = replayButton.transform.DOMoveY(replayPos.position.y, 0.8f).OnComplete(() =>
            {
                ReplayBtnDOTw();
            });
        });
    }

    void ReplayBtnMoveOut()
    {
        if (replayTW != null)
        {
            replayTW.Kill(false);
        }
        // Lifts, then drops to replayStartPos.y, and is the exit ContinuePlay starts 0.1 s after
        // the play button's.
        replayButton.transform.DOMoveY(replayButton.transform.position.y + 120, 0.3f).OnComplete(() =>
        {
            replayButton.transform.DOMoveY(replayStartPos.y, 0.8f).OnComplete(() =>
            {
                SelfDisenable();
            });
        });
    }

    /// <summary>
    /// Stops the six stored tweens so their callbacks do not run after the component is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        if (playTW != null)
        {
            playTW.Kill(false);
        }

        if (imgTW != null)
        {
            imgTW.Kill(false);
        }

        if (replayTW != null)
        {
            replayTW.Kill(false);
        }

        if (menuTW != null)
        {
            menuTW.Kill(false);
        }

        if (playRotTW != null)
        {
            playRotTW.Kill(false);
        }

        if (playScaleTW != null)
        {
            playScaleTW.Kill(false);
        }
    }
}
