/*
 * A collectible star. When a Player enters its trigger, it plays the pickup effect, flashes the
 * screen white, removes its visual and increments GameManager.starNumber. OnPlayerEnterEnemy
 * instead plays the dismiss effect.
 */
using UnityEngine;

public class Star : MonoBehaviour {


    public ParticleSystem getParticle;
    public ParticleSystem disPartical;
    public Animator animator;

    public void OnPlayerEnter()
    {
        GameManager.instance.background.gameSound.StarSound();
        // The collider is turned off so it cannot trigger again. Only the animator's object is
        // destroyed, so the particle systems can keep playing.
        transform.GetComponent<Collider2D>().enabled = false;
        getParticle.Play();
        UIManager.instance.ShanWhite();
        Destroy(animator.gameObject);
    }

    public void OnPlayerEnterEnemy()
    {
        transform.GetComponent<Collider2D>().enabled = false;
        disPartical.Play();
        Destroy(animator.gameObject);
    }

    public void DestroySelf()
    {
        Destroy(gameObject);
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<Player>())
        {
            OnPlayerEnter();
            GameManager.instance.starNumber++;
        }
    }
}
