/*
 * Sets an enemy's animation speed and handles the player touching it.
 */
using UnityEngine;

public class EnemyItem : MonoBehaviour
{
    /// <summary>
    /// 子物体的动画速度
    /// </summary>
    public void AnimationSpeed(float n)
    {
        transform.GetComponent<Animator>().speed = n;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        Player p = other.GetComponent<Player>();
        if (p)
        {
            // Sound, shake, red flash and particles run before the checks below, so they play
            // whether the hit is absorbed or fatal.
            GameManager.instance.background.gameSound.EnterEnemySound();
            GameManager.instance.ShakeScreen(7);
            UIManager.instance.ShanRed();
            Rombo ro = GetComponentInParent<Rombo>();
            Instantiate(GameManager.instance.disParticlePrefab, p.transform.position, Quaternion.identity);

            // A shield takes the hit and is removed; then a parent Rombo with a star sends the
            // player back; only otherwise does the game end.
            if (p.isHudun)
            {
                p.IsHudun(false);
                return;
            }
            if (ro && ro.hasStar)
            {
                ro.OnPlayerEnterEnemy();
                p.isRunBack = true;
                return;
            }
            UIManager.instance.GameOver();
            Instantiate(GameManager.instance.dieParticlePrefab, p.transform.position, Quaternion.identity);
            Destroy(p.gameObject);
        }
    }
}
