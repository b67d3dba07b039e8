using System.Collections;
using Ads;
using UnityEngine;

/// <summary>
/// The game's controller: loads the save, opens the map, builds and clears runs, keeps the best
/// stars, moves the camera, and hands ads, sound and effects on to their parts.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public Save save;
    /// <summary>
    /// The newest unlocked level, 1-based: cleared levels + 1.
    /// </summary>
    public int nowLevel;
    public int levelNum;
    public int currentLevel;

    public Menu menu;
    public GameBackground background;
    public Camera mainCamera;
    public LevelAssets levelAssets;
    public Player playerPrefab;
    public Emiterexplo emiterexploPrefab;
    public GameObject disParticlePrefab;
    public GameObject dieParticlePrefab;

    public Player player;
    public Level level;
    public Vector3 screenV3;

    public bool isHudun;
    public bool isStart;
    public bool isMenuMove;
    public bool isSound = true;
    public bool canFuhuo;
    public bool is_complete;
    public int starNumber;
    public int nowPosIndex;

    Vector3 cameraPos;
    float shakeTime;
    float shakeStrength;

    void Awake()
    {
        instance = this;
        JsonUtil.instance.Init();
        save = JsonUtil.instance.Load<Save>("save");
        if (save == null)
        {
            save = new Save();
        }
        nowLevel = save.level.Count + 1;
        cameraPos = mainCamera.transform.position;
        screenV3 = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
    }

    /// <summary>
    /// Runs after every other Start, so the level buttons are already locked when Init unlocks them.
    /// </summary>
    void Start()
    {
        menu.Init();
        background.gameSound.BGMusic(true);
    }

    public void StartGame()
    {
        UIManager.instance.isHudun.SelfActive(false);
        UIManager.instance.Guodu(() =>
        {
            ChangeScence(true);
        });
    }

    public void ChangeScence(bool isGame)
    {
        if (isGame)
        {
            BuildRun();
            return;
        }
        ClearRun();
        isStart = false;
        menu.gameObject.SetActive(true);
        UIManager.instance.ChangeUI(false);
        menu.SetCurrentButton(currentLevel, nowLevel);
        background.gameSound.BGMusic(true);
    }

    public void Replay()
    {
        UIManager.instance.Guodu(BuildRun);
    }

    void BuildRun()
    {
        ClearRun();
        currentLevel = levelNum;
        level = Instantiate(levelAssets.CurrentLevel(currentLevel));
        player = Instantiate(playerPrefab, level.GetComponentInChildren<Rombo>().transform.position, Quaternion.identity);
        nowPosIndex = 0;
        starNumber = 0;
        is_complete = false;
        canFuhuo = true;
        if (isHudun)
        {
            StartCoroutine(GiveHudun(player));
            isHudun = false;
        }
        isStart = true;
        isMenuMove = false;
        menu.gameObject.SetActive(false);
        InitCamera(level.transform.position.y);
        UIManager.instance.ChangeUI(true);
    }

    /// <summary>
    /// Waits one frame, so the player's Start, which hides the shield, has run.
    /// </summary>
    IEnumerator GiveHudun(Player p)
    {
        yield return null;
        p.IsHudun(true);
    }

    void ClearRun()
    {
        if (level)
        {
            Destroy(level.gameObject);
        }
        if (player)
        {
            Destroy(player.gameObject);
        }
    }

    /// <summary>
    /// Keeps the best star count of the level; a newly cleared level gets a new entry.
    /// </summary>
    public void WinGame()
    {
        is_complete = true;
        if (currentLevel > save.level.Count)
        {
            save.level.Add(starNumber);
        }
        else if (starNumber > save.level[currentLevel - 1])
        {
            save.level[currentLevel - 1] = starNumber;
        }
        JsonUtil.instance.Save("save", save);
    }

    public bool IsAdReady()
    {
        return Advertisement.IsReady();
    }

    /// <summary>
    /// type 0: the shield ad, then the run starts; type 1: the revive ad.
    /// </summary>
    public void ShowAd(int type)
    {
        Advertisement.Show(result =>
        {
            if (result != ShowResult.Finished)
            {
                return;
            }
            if (type == 0)
            {
                isHudun = true;
                StartGame();
            }
            else
            {
                Fuhuo();
            }
        });
    }

    void Fuhuo()
    {
        UIManager.instance.gameOver.Init();
        player = Instantiate(playerPrefab, level.gamePlaces.rombos[nowPosIndex].transform.position, Quaternion.identity);
        UIManager.instance.clickImage.CanClick(true);
    }

    public void ChangeSound(bool on)
    {
        isSound = on;
        background.gameSound.BGMusic(true);
    }

    public void InitCamera(float y)
    {
        cameraPos.y = y;
        mainCamera.transform.position = cameraPos;
        background.Init(y);
    }

    /// <summary>
    /// The camera follows the run's player (or the map player while it flies) upward only, and
    /// each shift is handed to the background.
    /// </summary>
    void LateUpdate()
    {
        Player target = isStart ? player : isMenuMove ? menu.menuPlayer : null;
        if (target && target.transform.position.y > cameraPos.y)
        {
            float dy = target.transform.position.y - cameraPos.y;
            cameraPos.y += dy;
            mainCamera.transform.position = cameraPos;
            background.Move(dy);
        }
        Vector3 pos = cameraPos;
        if (shakeTime > 0)
        {
            shakeTime -= Time.deltaTime;
            pos.x += Random.Range(-shakeStrength, shakeStrength);
            pos.y += Random.Range(-shakeStrength, shakeStrength);
        }
        mainCamera.transform.position = pos;
    }

    /// <summary>
    /// A 0.2 s shake; strength is in hundredths of a world unit.
    /// </summary>
    public void ShakeScreen(float strength)
    {
        shakeTime = 0.2f;
        shakeStrength = strength * 0.01f;
    }

    public void PlayeEmiterexplo(Vector3 pos)
    {
        Instantiate(emiterexploPrefab, pos, Quaternion.identity);
    }
}
