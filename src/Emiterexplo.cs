/*
 * Spawns one copy of the assigned Animator at this position and then removes itself; DestroySelf
 * destroys the object only when the increment brings count to exactly 1.
 */
using UnityEngine;

public class Emiterexplo : MonoBehaviour
{
    public Animator emiterAni;
    public int count;


    void Start()
    {
        Init();
    }

    private void Init() { }

    void CreateOneMore()
    {
        Instantiate(emiterAni, transform.position, Quaternion.identity);
        DestroySelf();
    }

    /// <summary>
    /// 对象摧毁
    /// </summary>
    public void DestroySelf()
    {
        count++;
        // With count starting at 0, only the first call destroys, so repeated calls do nothing
        // more.
        if (count == 1)
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {

    }
}
