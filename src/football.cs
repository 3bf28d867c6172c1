/*
 * A ball enemy tied to its footballer list. MyFixedUpdate sets over when every entry is null and
 * isallrepare when each remaining one reports its own isallrepare. When both allow and the player
 * is left of x 165 and within 20 units horizontally, 开始攻击玩家 spins and lifts the ball, marks the
 * player's spot with 封印, then slams onto the player and hits enemies nearby. Being hit sends the
 * ball into the first remaining footballer.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class football : Base
{
    public List<GameObject> footballer;
    public bool isallrepare;
    public bool over;
    public GameObject aim;
    public override void MyStart()
    {
        DataBase.AllEnemy.Add(gameObject);
        StartCoroutine(开始攻击玩家());
    }
    private IEnumerator 开始攻击玩家() {
        while(true) {
            if(DataBase.GameBegin) {
                if(DataBase.Player.transform.position.x<165&&Mathf.Abs(transform.position.x-DataBase.Player.transform.position.x)<20) {
                    if(isallrepare&&!over) {
                        GetComponent<SpriteRenderer>().sortingOrder=1;
                        transform.DORotate(new Vector3(0,0,360*2),2f,RotateMode.FastBeyond360);
                        transform.DOMoveY(transform.position.y+8,1f);
                        GameObject fx=Instantiate(DataBase.AllFx["封印"]);
                        DataBase.AudioCenter.PlaySound("释放魔法火焰术2");
                        fx.transform.position=DataBase.Player.transform.position;
                        yield return new WaitForSeconds(1.2f);
                        // The target is the player's position when this tween starts, 1.2 s after
                        // the 封印 mark was placed, so a moving player can be away from the mark.
                        yield return transform.DOMove(DataBase.Player.transform.position,0.3f).WaitForCompletion();
                        FootBallAttack();
                        // After a slam the loop pauses 2.5 s plus its usual 0.1 s.
                        yield return new WaitForSeconds(2.5f);
                    }
                }
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
    private void FootBallAttack() {
        foreach(GameObject t in DataBase.DC.GetNearestEnemies(transform.position,3,null)) {
            // The ball is skipped among the returned objects, and each other object takes 10
            // damage.
            if(t!=gameObject) {
                t.GetComponent<Base>().GetAttack(10,gameObject);
                DataBase.AudioCenter.PlaySound("14_sound_HardPunch3.wav");
            }
        }
    }
    private void FootballerGetattack() {
        aim.GetComponent<Base>().GetAttack(100,gameObject);
        DataBase.AudioCenter.PlaySound("14_sound_HardPunch3.wav");
    }
    public override void GetAttack(float damage,GameObject attacker)
    {
        base.GetAttack(damage,attacker);
        // Only the first non-null footballer is targeted. aim holds it for FootballerGetattack,
        // which deals 100 damage after the 0.3 s move and a 0.3 s pause.
        foreach(GameObject t in footballer) {
            if(t!=null) {
                aim=t;
                Sequence sequence=DOTween.Sequence();
                sequence.Append(transform.DOMove(t.transform.position,0.3f));
                sequence.AppendInterval(0.3f);
                sequence.AppendCallback(FootballerGetattack);
                sequence.SetAutoKill(true);
                break;
            }
        }
    }
    public override void MyFixedUpdate()
    {
        // An empty list also leaves a true, which sets over.
        bool a=true;
        foreach(GameObject t in footballer) {
            if(t!=null) {
                a=false;
                break;
            }
        }
        over=a;

        bool o=true;
        foreach(GameObject t in footballer) {
            if(t!=null) {
                if(!t.GetComponent<footboy>().isallrepare) {
                    o=false;
                    break;
                }
            }
        }
        isallrepare=o;
    }
}
