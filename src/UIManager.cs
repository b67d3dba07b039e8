/*
 * Runs the in-game canvas as a singleton: it fades the full-screen guodu_image overlay, flashes
 * coloured images, swaps the game and menu panels, and forwards button and toggle events to
 * GameManager.instance. Awake makes the overlay opaque and Start fades it out, so each scene opens
 * covered. Guodu fades the overlay in, runs the caller's callback while the screen is covered,
 * then fades it out again. Other scripts reach these methods through instance.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;


public class UIManager : MonoBehaviour {

	public Text text1, text2;	//测试用 文本

	public Image shanWhite_image, shanYellow_image, shanRed_image;

	public Image guodu_image;

	public static UIManager instance;	//单例

	public Vectory vectory;			//胜利
	public GameOver gameOver;		//失败
	public GamePaused gamePaused;	//暂停

	public Button pausedButton, replayButton;
	public Toggle soundToggle;

	public Text takeStarText;	//显示获得了多少狮星

	public GameObject gameUI, menuUI;	//游戏UI 菜单UI

	public OnClickImage clickImage;		//画布上的 可点击图片

	public Image zhunbeiBgImg, zhunbeiTextImg;


	public IsHudun isHudun;		//是否使用了护盾

	public Text levelNumText;	//关卡数


	public Action GuoduCallback;		//过场动画回调

	void Awake(){

		Color color = guodu_image.color;
		color.a = 1;
		guodu_image.color = color;

	}



	// Use this for initialization
	void Start () {

		//延时关闭过场界面
		guodu_image.DOFade (0, 1).OnComplete (delegate() {
			guodu_image.gameObject.SetActive (false);
		});



		// Assigned in Start rather than Awake, so instance stays null for any script that reads it
		// before this Start runs.
		instance = this;


		//设置监听器
		pausedButton.onClick.AddListener (GamePause);
		replayButton.onClick.AddListener (ReplayGame);

		// The toggle passes isOn and GameSound hands ChangeSound its inverse, matching the call
		// just below, so isOn true means ChangeSound(false).
		soundToggle.onValueChanged.AddListener (GameSound);

		//游戏声音 默认是开
		GameManager.instance.ChangeSound (!soundToggle.isOn);

		ChangeUI (false);

		isHudun.SelfActive (false);		//隐藏是否使用了护盾

		zhunbeiBgImg.gameObject.SetActive (false);	//隐藏准备背景图  要先隐藏 再去设置图片颜色为0
	}


	//更换UI  传入是否进行游戏
	public void ChangeUI(bool isGame){
		gameUI.SetActive (isGame);
		clickImage.CanClick (isGame);	//点击时 激活第一次使用  主要是刷新点击位置

		menuUI.SetActive (!isGame);
		isHudun.SelfActive (false);

		//如果是游戏时  则设置关卡数
		if (isGame) {
			levelNumText.text = GameManager.instance.currentLevel.ToString ();	//显示关卡数
		}
	}

	// Update is called once per frame
	void Update () {
		
	}



	//触发时调用  白色闪屏
	public void ShanWhite(){
		// Peaks at alpha 0.6 after 0.1s and returns to 0 after another 0.1s; the yellow and red
		// flashes follow the same 0.2s shape with peaks of 0.1 and 0.2.
		shanWhite_image.DOFade (0.6f, 0.1f).OnComplete (delegate() {
			shanWhite_image.DOFade (0, 0.1f);
		});
	}

	//触发时调用  黄色闪屏
	public void ShanYellow(){
		shanYellow_image.DOFade (0.1f, 0.1f).OnComplete (delegate {
			shanYellow_image.DOFade (0, 0.1f);
		});
	}

	//触发时调用  红色闪屏
	public void ShanRed(){
		shanRed_image.DOFade (0.2f, 0.1f).OnComplete (delegate() {
			shanRed_image.DOFade (0, 0.1f);
		});
	}


	//传入一个回调   过场动画 黑色渐出渐入
	public void Guodu(System.Action callback = null){
		guodu_image.gameObject.SetActive (true);
		// The callback runs once the overlay reaches alpha 1 after 0.5s, so anything it changes is
		// hidden; the fade-out takes 0.8s more, 1.3s in all.
		guodu_image.DOFade (1, 0.5f).OnComplete (delegate() {
			//如果不为空  则返回中间  黑场时的方法
			if (callback != null) {
				callback ();
			}

			// Clicks pass through during the fade-out; raycastTarget is restored only after
			// deactivation, so the next Guodu blocks input again.
			guodu_image.raycastTarget = false;
			guodu_image.DOFade (0, 0.8f).OnComplete (delegate() {
				guodu_image.gameObject.SetActive (false);
				guodu_image.raycastTarget = true;
			});
		});
	}

	//显示胜利界面
	public void ShowVectory(){
		vectory.ShowVectory ();
	}

	//显示失败界面
	public void GameOver(){
		gameOver.gameObject.SetActive (true);
		gameOver.ShowOver ();
	}

	//暂停
	public void GamePause(){
		GameManager.instance.background.gameSound.ButtonSound ();
		gamePaused.gameObject.SetActive (true);
		gamePaused.OnPaused ();
	}

	//重开游戏
	public void ReplayGame(){
		GameManager.instance.background.gameSound.ButtonSound ();
		print ("重新开始游戏");
		GameManager.instance.Replay ();
	}

	//声音 开关
	public void GameSound(bool b){
		print ("声音：" + b.ToString ());
		GameManager.instance.ChangeSound (!b);
	}

	//显示获得了多少狮星
	public void ShowTakeStar(string val){
		takeStarText.text = val;
	}

	//返回开始场景
	public void BackToStartScene(){

		//游戏场景黑场消失
		guodu_image.DOFade (1, 0.5f);

		// The load starts at once and does not wait for the 0.5s fade above.
		SceneManager.LoadSceneAsync (0);
	}

	void OnDestroy(){
		// KillAll stops every tween in DOTween, not only this object's, without completing them.
		DOTween.KillAll (false);
	}


	//显示或隐藏是否使用了护盾的提示
	public void ShowIsHudun(bool b){
		isHudun.SelfActive (b);
		isHudun.HudunTime ();
	}

	public void TestText(string s1,string s2){
		text1.text = s1;
		text2.text = s2;

	}

	//显示准备开始  文本
	public void ShowZhunbeiText(){
		zhunbeiBgImg.gameObject.SetActive (true);
		zhunbeiBgImg.DOFade (0.5f, 0.3f);
		zhunbeiTextImg.DOFade (1, 0.3f).OnComplete (delegate() {
			// Invoke finds the method by its name string, so renaming ZhunbeiText breaks this
			// silently; the whole sequence is 0.3s in, 0.5s hold and 0.3s out.
			Invoke ("ZhunbeiText", 0.5f);	//显示文本后 过段时间隐藏
		});
	}

	private void ZhunbeiText(){
		zhunbeiTextImg.DOFade (0, 0.3f);
		zhunbeiBgImg.DOFade (0, 0.3f).OnComplete (delegate() {
			
			zhunbeiBgImg.gameObject.SetActive (false);	//隐藏背景图
		});
	}
}
