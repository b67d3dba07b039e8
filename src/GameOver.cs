/*
 * Drives a game-over panel: it starts hidden and reset, and ShowOver plays a fail sound, fades the
 * backdrop to half alpha and pops the title image to 1.2 scale and back to 1 before any button
 * appears. The two buttons then fade in one after the other and bob endlessly around the y values
 * read in Start. Whether fuhuoBtn is clickable depends on GameManager's canFuhuo and IsAdReady;
 * when canFuhuo holds but no ad is ready, a once-per-second countdown from 10 enables it at zero.
 * Init kills the four stored tweens, hides the panel and zeroes alphas and scale, and Replay runs
 * it half a second after GameManager.Replay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameOver : MonoBehaviour
{
    public Image bg;
    public Image gameover;
    public Button replayBtn;
    public Button fuhuoBtn;
    public Image unFuhuoImag;
    public GameObject timeGo;
    public Text timeText;

    /// <summary>
    /// World-space y positions the bob tweens move 3 units above and below.
    /// </summary>
    float fuhuo_y;
    float replay_y;
    /// <summary>
    /// Each chained animation reassigns its field in OnComplete, so the field always holds the
    /// stage now running and one Kill stops the whole chain.
    /// </summary>
    Tween bgTW;
    Tween overTW;
    Tween fuhuoTw;
    Tween replayTw;
    /// <summary>
    /// Steps left in the countdown, set to 10 in ShowButton and lowered once per second by
    /// IeFuhuoTime.
    /// </summary>
    int fuhuoTime;

    // Use this for initialization
    void Start()
    {
        // The bob tweens move around these y values, so they are read once here while the buttons
        // still sit at their scene positions.
        fuhuo_y = fuhuoBtn.transform.position.y;
        replay_y = replayBtn.transform.position.y;
        Init();
    }

    public void Init()
    {
        if (bgTW != null)
        {
            // Kill(false) stops the tween where it is without jumping to its end value; the alphas
            // and scale set below then give the hidden state.
            bgTW.Kill(false);
        }

        if (overTW != null)
        {
            overTW.Kill(false);
        }

        if (fuhuoTw != null)
        {
            fuhuoTw.Kill(false);
        }

        if (replayTw != null)
        {
            replayTw.Kill(false);
        }
        // Deactivating the panel also stops a running IeFuhuoTime, since Unity coroutines end when
        // their GameObject goes inactive.
        gameObject.SetActive(false);
        gameover.rectTransform.localScale = Vector3.zero;
        Color c = bg.color;
        c.a = 0;
        bg.color = c;

        // The replay button's colour is read once and written, with alpha 0, to all three images,
        // so they also take its RGB values.
        c = replayBtn.GetComponent<Image>().color;
        c.a = 0;
        replayBtn.GetComponent<Image>().color = c;
        fuhuoBtn.GetComponent<Image>().color = c;
        unFuhuoImag.GetComponent<Image>().color = c;
    }

    public void ShowOver()
    {
        timeGo.SetActive(false);
        GameManager.instance.background.gameSound.FailSound();
        // The backdrop fade and the scale pop start together; the buttons wait for both scale
        // stages, 0.3 s + 0.3 s.
        bgTW = bg.DOFade(0.5f, 0.5f);
        overTW = gameover.rectTransform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.3f).OnComplete(() => {
            overTW = gameover.rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.3f).OnComplete(() =>
            {
                ShowButton();
            });
        });
    }

    void ShowButton()
    {
        // The button is clickable only when both conditions hold; otherwise FuhuoBtnEnable shows
        // the unFuhuoImag overlay over it.
        FuhuoBtnEnable((GameManager.instance.canFuhuo && GameManager.instance.IsAdReady()));
        fuhuoBtn.GetComponent<Image>().DOFade(1, 0.8f).OnComplete(() =>
        {
            FuhuoBtnTween();
            // The countdown runs only when canFuhuo is true but the ad is not ready; with canFuhuo
            // false the button stays disabled and no timer shows.
            if (GameManager.instance.canFuhuo && !GameManager.instance.IsAdReady())
            {
                timeGo.SetActive(true);
                fuhuoTime = 10;
                UpdateFuhuoTime(fuhuoTime);
                StartCoroutine(IeFuhuoTime());
            }
            // The replay button starts fading only after the fuhuo fade completes, so it appears
            // 0.8 s later.
            replayBtn.GetComponent<Image>().DOFade(1, 0.8f).OnComplete(() =>
            {
                ReplayBtnTween();
            });
        });

    }

    void Replay()
    {
        // Invoke looks the method up by its string name, so renaming Init would silently stop the
        // delayed reset.
        Invoke("Init", 0.5f);
        GameManager.instance.Replay();
    }

    /// <summary>
    /// Stops the stored chains so their OnComplete callbacks cannot start new tweens after this
    /// component is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        if (bgTW != null)
        {
            bgTW.Kill(false);
        }

        if (overTW != null)
        {
            overTW.Kill(false);
        }

        if (fuhuoTw != null)
        {
            fuhuoTw.Kill(false);
        }

        if (replayTw != null)
        {
            replayTw.Kill(false);
        }
    }

    public void OnFuhuoBtn()
    {
        GameManager.instance.background.gameSound.ButtonSound();
        // With no ad ready, it shows the UIManager text and returns, leaving canFuhuo unchanged so
        // the player can try again.
        if (!GameManager.instance.IsAdReady())
        {
            UIManager.instance.ShowZhunbeiText();
            return;
        }
        GameManager.instance.ShowAd(1);
        // Clearing canFuhuo means the next ShowButton keeps this button disabled unless
        // GameManager sets the flag again.
        GameManager.instance.canFuhuo = false;
    }

    public void OnReplayBtn()
    {
        Replay();
        GameManager.instance.background.gameSound.ButtonSound();
    }

    /// <summary>
    /// Endless bob 3 units above and below the y stored in Start, one second each way; it is stopped
    /// only when Init or OnDestroy kills fuhuoTw.
    /// </summary>
    public void FuhuoBtnTween()
    {
        fuhuoTw = fuhuoBtn.transform.DOMoveY(fuhuo_y + 3, 1).OnComplete(() =>
        {
            fuhuoTw = fuhuoBtn.transform.DOMoveY(fuhuo_y - 3, 1).OnComplete(() =>
            {
                FuhuoBtnTween();
            });
        });
    }

    /// <summary>
    /// Same bob as FuhuoBtnTween around replay_y, but 1.2 s each way, kept in replayTw.
    /// </summary>
    void ReplayBtnTween()
    {
        replayTw = replayBtn.transform.DOMoveY(replay_y + 3, 1.2f).OnComplete(() =>
       {
           replayTw = replayBtn.transform.DOMoveY(replay_y - 3, 1.2f).OnComplete(() =>
          {
              ReplayBtnTween();
          });
       });
    }

    /// <summary>
    /// Only the Button component is disabled, so the button stays visible but takes no clicks; when
    /// disabled, the overlay is shown and faded to full alpha over 0.5 s.
    /// </summary>
    public void FuhuoBtnEnable(bool b)
    {
        unFuhuoImag.gameObject.SetActive(!b);
        if (!b)
        {
            unFuhuoImag.DOFade(1, 0.5f);
        }
        fuhuoBtn.enabled = b;
    }

    public void UpdateFuhuoTime(int n)
    {
        // Splits n into whole sixties and a remainder padded to two digits, e.g. n = 10 gives
        // "0~10", n = 9 gives "0~09" and n = 75 gives "1~15".
        int shi = (int)Mathf.Floor(n / 60);
        int fen = n - shi * 60;
        if(fen >= 10)
        {
            timeText.text = shi + "~" + fen;
        }
        else
        {
            timeText.text = shi + "~0" + fen;
        }
        // At zero the button is enabled even if no ad is ready yet; OnFuhuoBtn repeats the ad
        // check on click.
        if(n <= 0)
        {
            FuhuoBtnEnable(true);
        }
    }

    /// <summary>
    /// Each run waits one second, counts down once and starts the next run while steps remain, so a
    /// start of 10 gives ten ticks ending at 0.
    /// </summary>
    IEnumerator IeFuhuoTime()
    {
        yield return new WaitForSeconds(1f);
        fuhuoTime--;
        UpdateFuhuoTime(fuhuoTime);
        if (fuhuoTime > 0)
        {
            StartCoroutine(IeFuhuoTime());
        }
    }
}
