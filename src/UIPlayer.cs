using UnityEngine;
using DG.Tweening;


public class UIPlayer : MonoBehaviour {


	public Animator playerAni;		//动画状态

	private Tween playerTw;			//主角的DOTW

	public float moveY = 5;

	// Use this for initialization
	void Start () {
		PlayerStand ();

		playerAni.transform.SetParent (this.transform, false);	//设置主角父物体
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	//待机动画
	private void PlayerStand(){

		//上下 移动
		playerTw = DoTwMoveY (-moveY).OnComplete (delegate() {
			playerTw = DoTwMoveY (moveY).OnComplete (delegate() {
				PlayerStand ();
			});
		});
	}

	//传入一个值 上下移动
	private Tween DoTwMoveY(float y){
		// Targets use this object's y, not the character's, so the bob stays between y-moveY and
		// y+moveY (-5 to +5), 0.6s per leg.
		return playerAni.transform.DOMoveY (transform.position.y + y, 0.6f, true);
	}



	//释放掉
	void OnDestroy(){
		DOTween.KillAll (false);
	}
}
