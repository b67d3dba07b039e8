/*
 * Drives the victory panel. Init hides it, parks the log transform above the screen and the three
 * buttons below it, and destroys stars made earlier. ShowVectory dims the background and drops the
 * log, then shows as many stars as GameManager.instance.starNumber, chaining them through
 * coroutines and tween callbacks until ShowButtons slides the buttons in and starts their endless
 * idle tweens. ReturnToMenu and Replay both end by calling Init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class Vectory : MonoBehaviour {

	public ShowStar starPrefab;		//狮星预制体

	public Image bgImage;				//背景图片
	public Transform log;				//放置胜利图片的对象
	public Image logHightImg;			//图片 高度
	public Transform logPos;
	public Transform oneStarPos;		//狮星出生位置

	public List<Transform> twoStarPos = new List<Transform>();		//两个狮星的位置
	public List<Transform> threeStarPos = new List<Transform> ();	//三个狮星的位置


	/// <summary>
	/// Every star that CreateStar spawns is added here so Init can destroy it.
	/// </summary>
	private List<ShowStar> showStars = new List<ShowStar> ();		//动态生成狮星的集合


	private Vector3 imgStartPos, playStartPos, menuStartPos, replayStartPos;

	public Button playButton, menuButton, replayButton;

	public Transform playPos, menuPos, replayPos;


	/// <summary>
	/// time1 is each star's wait before it moves; time2 is its travel time.
	/// </summary>
	private float time1 = 0.5f, time2 = 0.4f;		//狮星飞行时的时间


	/// <summary>
	/// Each looping tween reassigns its field to the segment now playing, so killing the field
	/// stops the loop.
	/// </summary>
	private Tween playRotTw, playTW, playScaleTw, menuTW, replayTW;		//DOTW

	// Use this for initialization
	void Start () {
		playButton.onClick.AddListener (ReturnToMenu);
		menuButton.onClick.AddListener (ReturnToMenu);
		replayButton.onClick.AddListener (Replay);

		Init ();
	}
	

	//初始化
	public void Init(){
		StopAllTw ();
		this.gameObject.SetActive (false);

		//胜利图片初始坐标为 屏幕上方，图片一半处
		imgStartPos = log.transform.position;
		// Puts the log half its image height above the top edge; for example, a 1080-pixel screen
		// and a 400-tall image give y = 1280.
		imgStartPos.y = Screen.height + logHightImg.rectTransform.rect.size.y / 2;
		log.transform.position = imgStartPos;

		//注意 先使用过shanButton的anchor是 左下  故不Anchor暂时新建一个Y轴坐标
		//进入按钮初始位置 在屏幕底部外
		playStartPos = playButton.transform.position;
		// Half the button height below zero; for example, a 160-tall button gets y = -80.
		playStartPos.y = -playButton.GetComponent<Image> ().rectTransform.rect.size.y / 2;
		playButton.transform.position = playStartPos;

		menuStartPos = menuButton.transform.position;
		menuStartPos.y = -menuButton.GetComponent<Image> ().rectTransform.rect.size.y / 2;
		menuButton.transform.position = menuStartPos;

		replayStartPos = replayButton.transform.position;
		replayStartPos.y = -replayButton.GetComponent<Image> ().rectTransform.rect.size.y / 2;
		replayButton.transform.position = replayStartPos;

		//删除动态生成的狮星
		for (int i = showStars.Count - 1; i >= 0; i--) {
			ShowStar star = showStars [i];	//给个变量用来销毁保存
			showStars.Remove (showStars [i]);
			Destroy (star.gameObject);
		}

	}

	// Update is called once per frame
	void Update () {
		
	}


	//显示胜利
	public void ShowVectory(){
		GameManager.instance.background.gameSound.VectorSound ();

		this.gameObject.SetActive (true);

		//背景图渐变 胜利界面下降
		bgImage.DOFade (0.5f, 0.5f);
		MoveDown ();
	}

	//胜利界面下降
	private void MoveDown(){
		// Overshoots 150 units below logPos in 0.5s, settles back over 0.5s, and only then spawns
		// stars.
		log.DOMoveY (logPos.position.y - 150, 0.5f).OnComplete (delegate() {
			log.DOMoveY (logPos.position.y, 0.5f).OnComplete (delegate() {
				//下降结束后 获取狮星数量
				ShowStar ();
			});
		});
	}

	//显示狮星数量
	private void ShowStar(){

		// A starNumber of 0 or anything above 3 skips the stars and shows the buttons at once.
		switch (GameManager.instance.starNumber) {
		case 1:	
			OneStar ();	//获得一个狮星
			break;

		case 2:
			TwoStar ();
			break;

		case 3:
			ThreeStar ();
			break;

		default:
			ShowButtons ();
			break;
		}
	}


	//	获取一个狮星
	private void OneStar(){
		CreateStar ();

		// A lone star never moves; the buttons follow after a fixed 1.2s.
		Invoke ("ShowButtons", 1.2f);
	}

	//获取两个狮星
	private void TwoStar(){
		ShowStar star = CreateStar ();
		// Star one waits 0.5s and flies to twoStarPos[0] in 0.4s, while star two spawns at once,
		// waits 0.5s and flies to twoStarPos[1]; its arrival calls ShowButtons. twoStarPos needs
		// at least two entries.
		base.StartCoroutine (TwoStarMove1 (star, twoStarPos[0].position));
	}

	//获取三个狮星
	private void ThreeStar(){
		ShowStar star = CreateStar ();
		// Same chain, using threeStarPos[1] and threeStarPos[2]; the third star, made in
		// ThreeStarMove2, is never moved and stays at oneStarPos, so the list needs at least three
		// entries.
		base.StartCoroutine (ThreeStarMove1 (star, threeStarPos[1].position));

	}



	//创建一个动态生成的狮星 进行处理
	private ShowStar CreateStar(){
		ShowStar star = Instantiate (starPrefab);
		star.transform.SetParent (this.transform, false);
		// Each star spawns at oneStarPos, and each spawn also shakes the screen, flashes yellow
		// and plays a sound.
		star.transform.position = oneStarPos.position;

		//触发屏幕震动
		GameManager.instance.ShakeScreen (3);

		//黄色闪屏
		UIManager.instance.ShanYellow ();

		//获得狮星后的声音
		GameManager.instance.background.gameSound.SuccessStarSound ();

		//放到统一集合里 初始化时可以删除
		showStars.Add (star);

		return star;
	}

	#region 两个狮星时的协程
	IEnumerator TwoStarMove1(ShowStar star, Vector3 moveToPos){
		//等待0.5秒移动
		yield return new WaitForSeconds (time1);
		star.transform.DOMove (moveToPos, time2);

		//创建狮星结束再次调用
		ShowStar star2 = CreateStar ();
		base.StartCoroutine (TwoStarMove2 (star2, twoStarPos[1].position));
	}

	//第二个
	IEnumerator TwoStarMove2(ShowStar star, Vector3 moveToPos){
		yield return new WaitForSeconds (time1);
		star.transform.DOMove (moveToPos, time2).OnComplete (ShowButtons);
	}
	#endregion


	#region 三个狮星
	IEnumerator ThreeStarMove1(ShowStar star, Vector3 moveToPos){
		//等待0.5秒移动
		yield return new WaitForSeconds (time1);
		star.transform.DOMove (moveToPos, time2);

		//创建狮星结束再次调用
		ShowStar star2 = CreateStar ();
		base.StartCoroutine (ThreeStarMove2 (star2, threeStarPos[2].position));
	}

	//第二个
	IEnumerator ThreeStarMove2(ShowStar star, Vector3 moveToPos){
		yield return new WaitForSeconds (time1);
		star.transform.DOMove (moveToPos, time2).OnComplete (ShowButtons);
		CreateStar ();

	}
	#endregion



	//显示底部按钮
	private void ShowButtons(){
		PlayBtnMoveIn ();
		Invoke ("MenuBtnMoveIn", 0.2f);
		Invoke ("ReplayBtnMoveIn", 0.4f);
	}

	private void PlayBtnDOTw(){
		PlayBtnRotateDOTw ();
		PlayBtnScaleDOTw ();
	}

	private void PlayBtnRotateDOTw(){
		// Swings between +4 and -4 degrees, 0.5s per side, restarting itself from OnComplete until
		// StopAllTw kills playRotTw.
		playRotTw = playButton.transform.DORotate (new Vector3 (0, 0, 4), 0.5f).OnComplete (delegate() {
			playRotTw = playButton.transform.DORotate (new Vector3 (0, 0, -4), 0.5f).OnComplete (delegate() {
				PlayBtnRotateDOTw();
			});
		});
	}

	//缩放
	private void PlayBtnScaleDOTw(){
		playScaleTw = playButton.transform.DOScale (1.01f, 0.25f).OnComplete (delegate() {
			playScaleTw = playButton.transform.DOScale (0.99f, 0.25f).OnComplete (delegate() {
				PlayBtnScaleDOTw();
			});
		});
	}


	private void MenuBtnDOTw(){
		// Bobs 8 units above and below menuPos, 1s each way, looping until menuTW is killed.
		menuTW = menuButton.transform.DOMoveY (menuPos.position.y + 8, 1).OnComplete (delegate() {
			menuTW = menuButton.transform.DOMoveY (menuPos.position.y - 8, 1).OnComplete (delegate() {
				MenuBtnDOTw();
			});
		});
	}

	private void ReplayBtnDOTw(){
		replayTW = replayButton.transform.DOMoveY (replayPos.position.y + 8, 1).OnComplete (delegate() {
			replayTW = replayButton.transform.DOMoveY (replayPos.position.y - 8, 1).OnComplete (delegate() {
				ReplayBtnDOTw();
			});
		});
	}



	//下方 按钮移动进来
	#region 下方 按钮进来
	//开始游戏进入
	private void PlayBtnMoveIn(){
		PlayBtnDOTw ();
		// Rises to 120 above playPos in 0.6s, then settles over 0.8s, with its rotate and scale
		// loops already running.
		playTW = playButton.transform.DOMoveY (playPos.position.y + 120, 0.6f).OnComplete (delegate() {
			playTW = playButton.transform.DOMoveY (playPos.position.y, 0.8f);
		});
	}

	//返回菜单
	private void MenuBtnMoveIn(){
		menuTW = menuButton.transform.DOMoveY (menuPos.position.y + 120, 0.6f).OnComplete (delegate() {
			menuTW = menuButton.transform.DOMoveY (menuPos.position.y, 0.8f).OnComplete (delegate() {
				MenuBtnDOTw ();
			});
		});
	}

	private void ReplayBtnMoveIn(){
		replayTW = replayButton.transform.DOMoveY (replayPos.position.y + 120, 0.6f).OnComplete (delegate() {  
			replayTW = replayButton.transform.DOMoveY (replayPos.position.y, 0.8f).OnComplete (delegate() {
				ReplayBtnDOTw ();
			});
		});
	}

	#endregion



	//停止所有Transfrom上的DOTW动画 防止一些情况下 会办场动画对象
	private void StopAllTw(){
		// Only these five handles are stopped; tweens on bgImage, log and the stars are not
		// tracked here.
		if (playTW != null) {
			playTW.Kill (false);
		}
		if (menuTW != null) {
			menuTW.Kill (false);
		}
		if (replayTW != null) {
			replayTW.Kill (false);
		}

		if (playScaleTw != null) {
			playScaleTw.Kill (false);
		}
		if (playRotTw != null) {
			playRotTw.Kill (false);
		}
	}

	//返回菜单
	private void ReturnToMenu(){
		GameManager.instance.background.gameSound.ButtonSound ();

		// Init and the scene change run in the Guodu callback, while the overlay is fully opaque.
		UIManager.instance.Guodu (CallBack);
	}




	private void CallBack(){
		Init ();

		//改变场景为菜单
		GameManager.instance.ChangeScence (false);
	}

	private void Replay(){
		print ("重玩");
		GameManager.instance.background.gameSound.ButtonSound ();
		// The reset lands 0.5s later, while GameManager.Replay runs now.
		Invoke ("Init", 0.5f);

		GameManager.instance.Replay ();
	}

	//释放掉
	void OnDestroy(){
		DOTween.KillAll (false);
	}
}
