/*
 * Holds the panel shown before StartGame: mianfeiBtn sets GameManager.isHudun and starts, the
 * fangqi choice starts without it, and shouxiaBtn shows ad 0 if one is ready. HudunTime prepares
 * shouxiaBtn: with an ad ready it is enabled and no timer shows; otherwise it is disabled and a
 * once-per-second countdown from 10 enables it at zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IsHudun : MonoBehaviour {
    public Button mianfeiBtn;
    public Button shouxiaBtn;
    public Image unClickImg;
    public Text timeText;
    public GameObject timeGo;

    /// <summary>
    /// Steps left in the countdown, set to 10 by HudunTime and lowered by IeHudunTime.
    /// </summary>
    public int hudunTime = 0;
    public bool isHudunTime = false;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SelfActive(bool b)
    {
        gameObject.SetActive(b);
    }

    public void OnShouxiaBtn()
    {
        GameManager.instance.background.gameSound.ButtonSound();
        // Returns before ShowAd when no ad is ready, so the player can press again later.
        if (!GameManager.instance.IsAdReady())
        {
            UIManager.instance.ShowZhunbeiText();
            return;
        }
        GameManager.instance.ShowAd(0);
    }

    public void OnFangqiBtn()
    {
        GameManager.instance.StartGame();
        GameManager.instance.background.gameSound.ButtonSound();
    }

    public void OnMianfeiBtn()
    {
        GameManager.instance.isHudun = true;
        GameManager.instance.StartGame();
        GameManager.instance.background.gameSound.ButtonSound();
    }

    void SetShouxiaBtn(bool b)
    {
        // Disabling only the Button component keeps it visible, and unClickImg covers it while it
        // is disabled.
        shouxiaBtn.enabled = b;
        unClickImg.gameObject.SetActive(!b);
    }

    public void UpdateHudunTime(int n)
    {
        // Example: n = 7 shows "0~07" and n = 10 shows "0~10"; at 0 the button is enabled.
        int shi = (int)Mathf.Floor(n / 60);
        int fen = n - shi * 60;
        if (fen >= 10)
        {
            timeText.text = shi + "~" + fen;
        }
        else
        {
            timeText.text = shi + "~0" + fen;
        }
        if(n <= 0)
        {
            SetShouxiaBtn(true);
        }
    }

    public void HudunTime()
    {
        if (GameManager.instance.IsAdReady())
        {
            timeGo.SetActive(false);
            SetShouxiaBtn(true);
            return;
        }
        timeGo.SetActive(true);
        SetShouxiaBtn(false);
        hudunTime = 10;
        UpdateHudunTime(hudunTime);
        // Starts the countdown chain after showing the full value, so the first change comes one
        // second later.
        StartCoroutine(IeHudunTime());
    }

    IEnumerator IeHudunTime()
    {
        yield return new WaitForSeconds(1f);
        hudunTime--;
        UpdateHudunTime(hudunTime);
        // Stops chaining at zero, so a start of 10 gives ten ticks.
        if(hudunTime > 0)
        {
            StartCoroutine(IeHudunTime());
        }
    }
}
