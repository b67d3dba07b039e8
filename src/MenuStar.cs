/*
 * Sets both animators' isPlay flag, then about 0.1 seconds later spawns five StarLine copies at
 * this object's position, each turned to a random angle.
 */
using UnityEngine;

public class MenuStar : MonoBehaviour {
    public StarLine linePrefab;
    public Animator starAni;
    public Animator quanAni;
    void Start () {
		
	}
	public void PlayAni()
    {
        starAni.SetBool("isPlay", true);
        quanAni.SetBool("isPlay", true);
        Invoke("ShootStarLine", 0.1f);
    }
    void ShootStarLine()
    {
        for (int i = 0; i < 5; i++)
        {
            // Integer Random.Range excludes 360, so Z gets a whole degree from 0 to 359.
            Vector3 dir = new Vector3(0,0, Random.Range(0,360));
            StarLine tmp = Instantiate(linePrefab);
            tmp.speed = 10;
            tmp.transform.position = transform.position;
            tmp.transform.Rotate(dir);
            
        }
    }
}
