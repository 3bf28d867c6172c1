/*
 * Drives the main camera's horizontal follow and starts the boss encounter. Before
 * DataBase.GameBegin, the camera only ratchets rightward to keep up with the object named 汽车.
 * After that, it tracks the player's x, or lookpos.x when a lookatpoint has set it. It hands over
 * to the BossOut coroutine once lookpos.x reaches 514.8. BossOut sets DataBase.boss, which stops
 * the follow branch and blocks the coroutine from starting again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class MyCamera : MonoBehaviour
{
    [SerializeField]
    GameObject 汽车;
    public AudioSource normalmusic;
    public AudioSource bossmusic;
    void Start()
    {
        汽车=GameObject.Find("汽车");

    }
    public Vector3 lookpos=Vector3.zero;
    // Update is called once per frame
    void FixedUpdate()
    {
        if(DataBase.GameBegin)
        {
            // A zero lookpos has x 0, so plain player-following never triggers the boss. Only a
            // lookpoint at x ≥ 514.8 does.
            if (lookpos.x < 514.8f && !DataBase.boss)
            {
                if (lookpos == Vector3.zero)
                    transform.position = new Vector3(DataBase.Player.transform.position.x, transform.position.y, transform.position.z);
                else
                    transform.position = new Vector3(lookpos.x, transform.position.y, transform.position.z);

                // Vertical follow happens only inside this band. For example, player y -12 gives
                // camera y -8.59; outside the band, y stays put.
                if (DataBase.Player.transform.position.y > -12.96f && DataBase.Player.transform.position.y < -11.21185f)
                    transform.position = new Vector3(transform.position.x, DataBase.Player.transform.position.y + 3.41f, transform.position.z);
            }
            else if(!DataBase.boss)
            {
             
        
                StartCoroutine("BossOut");
            }
   
        }
        else
        {
            // Moves only forward, so the camera never scrolls back if the car is behind it.
            if(汽车!=null&&transform.position.x<汽车.transform.position.x)
            {
                transform.position = new Vector3(汽车.transform.position.x, transform.position.y, transform.position.z);
            }
        }
    }

    /// <summary>
    /// Zooms out to orthographic size 15.14 over 1 s and grounds the player. It spawns the boss
    /// paused and tweens both the boss and the player into the arena over 4 s, while swapping the
    /// music. After 2 s it fades the boss's first child in over 2 s, then unpauses the boss at
    /// about the same moment the 4 s moves finish.
    /// </summary>
    IEnumerator BossOut()
    {
        Camera.main.DOOrthoSize(15.14f, 1);
        // This is set before the first yield, so the next FixedUpdate already sees boss and will
        // not start a second BossOut.
        DataBase.boss = true;
        DataBase.Player.GetComponent<Player>().FlyState = false;
        GameObject Boss = Instantiate(DataBase.AllFx["Boss"]);
        Boss.GetComponent<Base>().isstop = true;
        Boss.GetComponent<Animator>().Play("fly");
        DataBase.Player.transform.DOMove(new Vector3( 504.2907f, -11.78f, -5.89f), 4);
        Boss.transform.position = new Vector3(501.1f, 13.72f, -2.54f);
        DataBase.AudioCenter.PlaySound("直升机",transform.position);
        normalmusic.Stop();
        bossmusic.Play();
        Boss.transform.DOMove(new Vector3(541.85f, -11.63f, -5.815f), 4);
        yield return new WaitForSeconds(2);
        Boss.transform.GetChild(0).gameObject.SetActive(true);
        // A zero-duration fade snaps alpha to 0, so the following 2 s fade starts from invisible.
        Boss.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(0, 0);
        Tween t = Boss.transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(1, 2);
        yield return t.WaitForCompletion();
        Boss.GetComponent<Base>().isstop = false;
    }


}
