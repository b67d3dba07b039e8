/*
 * Moves the player between a level's rombo stops, or between menu level buttons, with a hovering
 * bob while idle. ReadyRun or MenuRunReady aims the transform at a target and sets a speed so the
 * trip takes runTime. FixedUpdate then advances it each physics step through Run or MenuRun, or
 * backs it up through RunBack while isRunBack is set. On arrival it snaps to the target, restarts
 * the bob, triggers the next rombo or button, and re-enables clicking once its rotation is reset.
 */
using UnityEngine;
using DG.Tweening;

public class Player : MonoBehaviour {

    public Animator playerAni;
    public ParticleSystem particle;
    /// <summary>
    /// Bob amplitude: the animated child swings this far below and above the root.
    /// </summary>
    private float moveY=0.03f;
    private float runTime=0.3f;
    private int rombIndex;
    private Vector3 nextPos;
    public GameObject hudun;
    public bool isHudun;


    void Start()
    {

        hudun.SetActive(false);
        // Lifts the animated child to the top of its bob range before the loop starts.
        playerAni.transform.position = new Vector2(transform.position.x, transform.position.y + moveY);
        PlayerStand();
        // Starts from the position index saved on GameManager.
        rombIndex = GameManager.instance.nowPosIndex;

    }

    public void Init(Vector3  pos)
    {
        // The bob tween is killed before moving, because its targets were computed from the old
        // root position.
        if (playerTw!=null)
        {
            playerTw.Kill();
        }
        transform.position = pos;
        PlayerStand();
    }

    public void IsHudun(bool b)
    {
        hudun.SetActive(b);
        isHudun = b;
        print("是否有护盾："+b.ToString());
    }

    private void PlayerStand()
    {
        // Loops without end: down to root minus 0.03, then up to root plus 0.03, each leg 0.6 s.
        // playerTw always holds the current leg so it can be killed.
        playerTw= DoTwMoveY(-moveY).OnComplete(() =>
        {
            playerTw = DoTwMoveY(moveY).OnComplete(() =>
            {
                PlayerStand();
            });
        });
    }

    private Tween DoTwMoveY(float y)
    {
        // The target is taken from the root's y when the tween is created, so moving the root
        // mid-leg does not change it.
        return playerAni.transform.DOMoveY(transform.position.y + y,  0.6f);
    }

    private Tween playerTw;

    public void ReadyRun()
    {
        GameManager.instance.background.gameSound.FlySound();

        if (playerTw!=null)
        {
            playerTw.Kill();

        }
        // Snaps the animated child back onto the root before the flight.
        playerAni.transform.position = transform.position;
        UIManager.instance.clickImage.CanClick(false);
        GameManager.instance.nowPosIndex = rombIndex;
        // Publishes the launch stop to GameManager and to GamePlaces, whose line drawing reads
        // nowRombo.
        GameManager.instance.level.gamePlaces.nowRombo = GameManager.instance.level.gamePlaces.rombos[rombIndex];

        // Relies on rombIndex+1 existing in rombos whenever the current stop is not marked isEnd.
        if (!GameManager.instance.level.gamePlaces.rombos[rombIndex].isEnd)
        {
            nextPos = GameManager.instance.level.gamePlaces.rombos[rombIndex+1].transform.position;
            GameManager.instance.level.gamePlaces.nextRomb = GameManager.instance.level.gamePlaces.rombos[rombIndex + 1];
        }
        else
        {
            nextPos = transform.position;
            // The screen's top-left corner in world space; the target is placed 3 units above the
            // top edge, straight above the player.
            Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
            nextPos.y = pos.y + 3f;
            GameManager.instance.level.gamePlaces.rombos[rombIndex].TapToWinAni();

        }
        var distance = Vector2.Distance(nextPos, transform.position);
        normal = nextPos - transform.position;
        // Speed is set so every trip lasts runTime; for example, 6 units gives 20 units/s,
        // covering it in 0.3 s.
        runSpeed = distance / runTime;

        // Points the local up axis at the target, because Run and MenuRun translate along local
        // up.
        var rot = Quaternion.FromToRotation(Vector3.up, normal);
        transform.rotation = rot;
        isRun = true;
        particle.Play();
        
    }

    public void MenuRunReady()
    {
        // Proceeds only when a button exists at index nowLevel, which is also the one targeted
        // below, since -1+1 cancels out.
        if (GameManager.instance.menu.levelButtons.Count > GameManager.instance.nowLevel)
        {
            if (playerTw != null)
            {
                playerTw.Kill();

            }
            playerAni.transform.position = transform.position;

            LevelButton btn = GameManager.instance.menu.levelButtons[GameManager.instance.nowLevel-1+1];
     
                nextPos = btn.transform.position;

            var distance = Vector2.Distance(nextPos, transform.position);
            normal = nextPos - transform.position;
            runSpeed = distance / runTime;

            var rot = Quaternion.FromToRotation(Vector3.up, normal);
            transform.rotation = rot;
            isRun = true;
            GameManager.instance.isMenuMove = true;
            particle.Play();
        }
       
    }



    private bool isRun;
    private float runSpeed = 0;
    private Vector3 normal;

    private void MenuRun()
    {
        if (isRun == false)
        {
            return;
        }

       
        // Translates in local space along the facing set at launch, using the fixed step because
        // this runs from FixedUpdate.
        transform.Translate(Vector3.up * runSpeed * Time.fixedDeltaTime);
        // Arrival is detected within 0.2 units, and the player then snaps exactly to nextPos.
        if (Vector2.Distance(nextPos, transform.position) <= 0.2f)
        {
           
            isRun = false;
            PlayerStand();
            transform.position = nextPos;

           
            GameManager.instance.menu.levelButtons[GameManager.instance.nowLevel - 1 + 1].DoEnlarge();
            GameManager.instance.menu.levelButtons[GameManager.instance.nowLevel - 1].ShowLevelText();
            // Resets nowLevel to the number of saved levels plus one.
            GameManager.instance.nowLevel= GameManager.instance.save.level.Count+1;
            GameManager.instance.PlayeEmiterexplo(nextPos);
            transform.DORotate(Vector3.zero,0.05f).OnComplete(()=> 
            {
                particle.Stop();
                // Menu clicks are re-enabled only after the 0.05 s rotation reset finishes.
                GameManager.instance.menu.CanClick(true);
            });
            

        }
    }

    private void Run()
    {
        if (isRun==false)
        {
            return;
        }

      
        
        transform.Translate(Vector3.up * runSpeed * Time.fixedDeltaTime);
        // While leaving the end stop, the end line is stretched to follow the player each step.
        if (GameManager.instance.level.gamePlaces.rombos[rombIndex].isEnd)
        {
            GameManager.instance.level.gamePlaces.DrawEndCirlePoint(transform.position);
            
        }
        if (Vector2.Distance(nextPos, transform.position) <= 0.2f)
        {
            PlayerStand();
            transform.position = nextPos;
            // rombIndex still names the stop just left; it is incremented further down.
            if (!GameManager.instance.level.gamePlaces.rombos[rombIndex].isEnd)
            {
                // Draws the line between nowRombo and nextRomb, which ReadyRun set for this trip.
                GameManager.instance.level.gamePlaces.DrwaCirlePoint();
                GameManager.instance.PlayeEmiterexplo(nextPos);
                GameManager.instance.level.gamePlaces.rombos[rombIndex + 1].DoEnlarge();

            }
            else
            {
                print("胜利");
                UIManager.instance.ShowVectory();
                GameManager.instance.WinGame();
                
            }
            // Advanced for both outcomes, so after the end stop it points past the last index.
            rombIndex++;
            transform.DORotate(Vector3.zero, 0.05f).OnComplete(() =>
            {
                UIManager.instance.clickImage.CanClick(true);
                particle.Stop();
                
            });
            isRun = false;
        }
    }

    private void FixedUpdate()
    {
        // isStart selects level movement or menu movement for each physics step.
        if (GameManager.instance.isStart)
        {
            Run();
            RunBack();
        }
        else
        {
            MenuRun();
        }
       
    }

    public bool isRunBack;

    private void RunBack()
    {
        if (isRunBack==false)
        {
            return;
        }
        // Backing up cancels any forward run, moving along negative local up at the last runSpeed.
        isRun = false;
        transform.Translate(-Vector3.up * runSpeed * Time.fixedDeltaTime);
        // The return target is rombos[rombIndex], the stop the trip was launched from, because
        // rombIndex only advances on a forward arrival.
        if (Vector3.Distance(GameManager.instance.level.gamePlaces.rombos[rombIndex].transform.position, transform.position) <= 0.2f)
        {
            transform.position = GameManager.instance.level.gamePlaces.rombos[rombIndex].transform.position;
            transform.DORotate(Vector3.zero, 0.05f).OnComplete(() =>
            {
                UIManager.instance.clickImage.CanClick(true);
                particle.Stop();
            });

            isRunBack = false;

        }
    }

    private void OnDestroy()
    {
        // Kills the current bob leg so the looping tween does not outlive this object.
        if (playerTw!=null)
        {
            playerTw.Kill();
        }
    }


}
