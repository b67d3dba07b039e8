/*
 * Offers two calls: destroying its own GameObject, and clearing the Animator's isPlay bool.
 */
using UnityEngine;

public class AnimationControler : MonoBehaviour
{
    /// <summary>
    /// 对象摧毁
    /// </summary>
    public void DestroySelf()
    {
        Destroy(gameObject);
    }


    public void MenuStarAniStop()
    {
        transform.GetComponent<Animator>().SetBool("isPlay", false);
    }
}
