/*
 * Start screen that shows today's month and day and fades its cover image from opaque to clear.
 * Its start button fades the cover back in while loading build scene 1 asynchronously.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class StartGame : MonoBehaviour {
    /// <summary>
    /// 时间月份文本
    /// </summary>
    public Text monthText;
    /// <summary>
    /// 时间天的文本
    /// </summary>
    public Text dayText;


    private Tween bgTw;

    public Image bgImg;
    void Awake()
    {
        // Forced opaque in Awake, so the cover is solid from the first frame before Start fades it
        // out over 1 s.
        var c = bgImg.color;
        c.a = 1;
        bgImg.color = c;

    }
	// Use this for initialization
	void Start () {
        monthText.text =DateTime.Now.Month.ToString();
        dayText.text =DateTime.Now.Day.ToString();
        bgImg.DOFade(0, 1f);

    }

    public void OnStartBtn()
    {
        bgTw = bgImg.DOFade(1, 0.5f);
        // The scene load starts at once, alongside the 0.5 s fade; that tween is killed if this
        // object is destroyed.
        SceneManager.LoadSceneAsync(1);

    }

    private void OnDestroy()
    {
        if (bgTw!=null)
        {
            bgTw.Kill();
        }
    }
}
