/*
 * Level-select button that shows its level number and starts locked. When clicked it stores that
 * number on GameManager, asks UIManager to show the shield prompt and plays a button sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BtnLevel : MonoBehaviour
{


    public ParticleSystem particle;


    public Image lineImg;
    public Text levelText;
    public Button button;

    public int levelNum;
    void Start()
    {
        

        levelText.text = levelNum.ToString();
        button.onClick.AddListener(PlayGame);
        // Every button starts non-interactable with its number hidden until SetState(true) is
        // called.
        SetState(false);

    }

    public void SetState(bool b)
    {
        button.interactable = b;
        levelText.gameObject.SetActive(b);
    }

    public void OnClick()
    {
        print("点击");
    }

    void PlayGame()
    {
        GameManager.instance.levelNum = levelNum;
        UIManager.instance.ShowIsHudun(true);
        GameManager.instance.background.gameSound.ButtonSound();
    }
}
