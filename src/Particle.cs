/*
 * Makes the particle effect one-shot: Start turns off looping and requests the stop callback. When
 * emission ends, any parent Emiterexplo or Star is told to DestroySelf, and then this object is
 * destroyed.
 */
using UnityEngine;

public class Particle : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        ParticleSystem ps = this.GetComponent<ParticleSystem>();
        ParticleSystem.MainModule main = ps.main;
        main.loop = false;
        main.stopAction = ParticleSystemStopAction.Callback;
    }

    void OnParticleSystemStopped()
    {
        Emiterexplo emiter = transform.GetComponentInParent<Emiterexplo>();
        if (emiter)
        {
            emiter.DestroySelf();
        }
        Star s = transform.GetComponentInParent<Star>();
        if (s)
        {
            s.DestroySelf();
        }

        Destroy(gameObject);
    }

}
