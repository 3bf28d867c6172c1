/*
 * A charging enemy that repeatedly teleports beside the player. 撞玩家 waits 2 to 3 seconds, and if
 * the player's x lies between 241.17 and 424.3, it appears next to the player with a 传送 effect.
 * FixedUpdate then moves it along Direction at 60 units per second, deals 10 damage once per
 * charge within 1 unit, and handles its death.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class carbrain : MonoBehaviour
{
    /// <summary>
    /// Set after a hit so each charge hurts the player at most once; the next teleport clears it.
    /// </summary>
    private bool attack;
    private bool isdie;
    /// <summary>
    /// While true the charge and the afterimages of AfterImageComponent pause; it stays set through
    /// the teleport.
    /// </summary>
    public bool stop;
    void Start()
    {
        StartCoroutine(撞玩家());
    }
    private IEnumerator 撞玩家() {

        while(true) {
            yield return new WaitForSeconds(2.5f+Random.Range(-0.5f,0.5f));
            if(DataBase.GameBegin) {

                if(DataBase.Player.transform.position.x>241.17f) {
                    if(DataBase.Player.transform.position.x<424.3f) {
                        GetComponent<SpriteRenderer>().material.SetFloat("_Fade",1);
                        stop=true;
                        // a is ±15, so a/15 is ±1. With a = 15 the enemy appears 8 units left of
                        // the player, and the 传送 effect sits 5 units further left.
                        float a=Random.Range(0,2)==1?-15:15;
                        transform.position=new Vector3(DataBase.Player.transform.position.x-a/15f*8f,Random.Range(-6f,-16f),DataBase.Player.transform.position.z);
                        // In that example the player is 8 units to the right, so Direction becomes
                        // (1,0,0) and it charges toward the player.
                        if(DataBase.Player.transform.position.x-transform.position.x<0) {
                            GetComponent<Base>().Direction=new Vector3(-1,0,0);
                        }else {
                            GetComponent<Base>().Direction=new Vector3(1,0,0);
                        }
                        GameObject fx=Instantiate(DataBase.AllFx["传送"]);
                        fx.transform.position=transform.position-new Vector3(a/15f*5,0,0);
                        fx.GetComponent<SpriteRenderer>().material.SetFloat("_Fade",0);
                        fx.GetComponent<SpriteRenderer>().material.DOFloat(1,"_Fade",0.5f);
                        yield return new WaitForSeconds(0.5f);
                        // The enemy backs off 3 more units away from the player, toward the
                        // effect, before charging.
                        transform.DOMoveX(transform.position.x-a/15f*3,0.4f);
                        GetComponent<SpriteRenderer>().material.DOFloat(0,"_Fade",0.5f);
                        yield return new WaitForSeconds(0.5f);
                        DataBase.AudioCenter.PlaySound("摩托车",transform.position).volume=0.2f;
                        // Clearing stop and attack together starts a new charge with one hit
                        // available.
                        stop=false;
                        attack=false;
                        fx.GetComponent<SpriteRenderer>().material.DOFloat(0,"_Fade",0.5f);
                        Destroy(fx,0.5f);
                    }
                }
            }
        }
    }
    void FixedUpdate()
    {
        if(GetComponent<Base>().BrainBegin) {
            if(!GetComponent<Base>().Seal&&!stop) {

                transform.Translate(GetComponent<Base>().Direction*Time.deltaTime*60);

                if(!attack) {
                    if(Vector3.Distance(transform.position,DataBase.Player.transform.position)<1f) {
                        DataBase.Player.GetComponent<Base>().GetAttack(10,gameObject);
                        attack=true;
                    }
                }
            }
            // Checked even while sealed or stopped. isdie makes the death run once.
            if(GetComponent<Base>().health<=0&&!isdie) {
                DataBase.DC.SpawnFx("爆炸",transform.position,1);
                DataBase.AudioCenter.PlaySound("30_sound_explosion6");
                isdie=true;
                
                GetComponent<Base>().Die();
                // Each death lowers flymotor; when the count reaches zero or below, the player
                // spawns a sword at the place of this death.
                DataBase.DC.flymotor--;
                if(DataBase.DC.flymotor<=0) {
                    DataBase.Player.GetComponent<Player>().SpawnSword(transform.position);
                }
            }  
        }
    }
}
