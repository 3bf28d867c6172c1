/*
 * Intro sequence. After 4 s it plays two impact sounds. After another 0.4 s it sends the car
 * effect 70 units right over 4 s and spawns the player at Spawnpos in the get-off animation with
 * smoke. It then removes its parent object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BeginAnimal : MonoBehaviour
{
    public Transform Spawnpos;
    void Start()
    {
        StartCoroutine(动画());
    }
    IEnumerator 动画()
    {
        yield return new WaitForSeconds(4f);
        DataBase.AudioCenter.PlaySound("19_sound_Ground4.wav");
        DataBase.AudioCenter.PlaySound("14_sound_HardPunch3.wav");
        yield return new WaitForSeconds(0.4f);
        GameObject fx =Instantiate(DataBase.AllFx["flycar"]);
        fx.transform.position=transform.position;
        fx.transform.DOMoveX(transform.position.x+70,4).SetEase(Ease.InSine);
        GameObject player = Instantiate(DataBase.AllFx["Player"]);
        // The name must contain "Player" so Base.Health routes to the player bar and death flag.
        player.gameObject.name="Player";
        player.transform.position=Spawnpos.position;
        player.GetComponent<Animator>().Play("下车");
        DataBase.DC.SpawnFx("拳头烟雾",player.transform.position+new Vector3(0f,-1f,0f),2f);
        Destroy(transform.parent.gameObject);
    }
}
