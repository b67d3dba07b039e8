/*
 * Forwards clicks to GameManager's player ReadyRun, but only after CanClick(true); canClick starts
 * false.
 */
using UnityEngine;

public class OnClickImage : MonoBehaviour {

    bool canClick;

    void Start()
    {
        
    }

    public void OnClick()
    {
        if (!canClick)
        {
            return;
        }
        GameManager.instance.player.ReadyRun();
    }

    public void CanClick(bool b)
    {
        canClick = b;
    }
}
