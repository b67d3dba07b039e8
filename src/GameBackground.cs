/*
 * Scrolls a two-tile vertical background at 30% of the offset passed to Move. This gives a
 * parallax layer that moves slower than the camera. Each tile wraps by two tile heights once it
 * drifts more than one height from the main camera, so the two tiles keep leapfrogging. A separate
 * moreBg object moves by the same scaled offset but never wraps. Start must measure the tile
 * height before Init places the pair.
 */
using UnityEngine;

public class GameBackground : MonoBehaviour
{
    public GameObject moreBg;
    public SpriteRenderer bgmenu;
    public SpriteRenderer bgmenu1;

    float imgH;
    /// <summary>
    /// Height of one tile in world units, read from bgmenu's bounds in Start. BgMove uses it as the
    /// wrap threshold and as half of each wrap jump.
    /// </summary>
    float bgH;
    float l1 = 0.9f;
    float l2 = 0.6f;
    float l3 = 0.2f;

    public GameSound gameSound;


    // Start is called before the first frame update
    void Start()
    {
        bgH = bgmenu.bounds.size.y;
        Init(0);
    }

    /// <summary>
    /// Puts bgmenu at y and bgmenu1 exactly one tile above it so they abut; with bgH 10 and y 0
    /// they sit at 0 and 10.
    /// </summary>
    public void Init(float y)
    {
        Vector3 pos = bgmenu.transform.position;
        pos.y = y;
        bgmenu.transform.position = pos;
        pos.y += bgH;
        bgmenu1.transform.position = pos;
    }
    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Both tiles and moreBg shift by 0.3 of y; y = 1 moves each by 0.3.
    /// </summary>
    public void Move(float y)
    {
        Vector3 pos = bgmenu.transform.position;
        pos.y += y;
        BgMove(bgmenu.transform, y * 0.3f);
        BgMove(bgmenu1.transform, y * 0.3f);
        MoreBgMove(y * 0.3f);
    }

    void StarsMove(Transform stars, float y)
    {
        Vector3 pos = stars.position;
        pos.y += y;
        float dis = pos.y - GameManager.instance.mainCamera.transform.position.y;
        if (dis < -imgH)
        {
            pos.y += (2) * imgH;
        }
        if (dis > imgH)
        {
            pos.y -= (2) * imgH;
        }
        stars.position = pos;
    }

    /// <summary>
    /// If the tile ends up more than bgH from the camera, it jumps 2·bgH toward the other side.
    /// With bgH 10, camera at 0 and the tile at -10.5, dis is below -10, so the tile moves to 9.5,
    /// just above its partner.
    /// </summary>
    void BgMove(Transform bg, float y)
    {
        Vector3 pos = bg.position;
        pos.y += y;
        float dis = pos.y - GameManager.instance.mainCamera.transform.position.y;
        if (dis < -bgH)
        {
            pos.y += (2) * bgH;
        }
        if (dis > bgH)
        {
            pos.y -= (2) * bgH;
        }
        bg.position = pos;
    }

    void MoreBgMove(float y)
    {
        Vector3 pos = moreBg.transform.position;
        pos.y += y;
        moreBg.transform.position = pos;
    }

}
