/*
 * Sends an enemy toward a point 10 units right of the player and attacks when level with them.
 * This runs each physics step that the brain has begun, the enemy is not stopped, airborne or
 * sealed, and the player is not in FlyState. With a y gap under 0.3 it plays Attack1 and locks
 * IsAttack for 0.6 s; otherwise it moves toward that point at 7 units per second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class minimoss : MonoBehaviour
{
    void FixedUpdate()
    {
        if(GetComponent<Base>().BrainBegin&&!GetComponent<Base>().isstop&&!GetComponent<Base>().Sky&&!GetComponent<Base>().Seal) {
            if(!DataBase.Player.GetComponent<Player>().FlyState) {
                if(DataBase.Player.transform.position.x-transform.position.x<0)
                GetComponent<Base>().Direction=new Vector3(-1,0,0);
                else
                    GetComponent<Base>().Direction=new Vector3(1,0,0);

                if(!GetComponent<Base>().isstop&&!GetComponent<Base>().IsAttack) {
                    if(Mathf.Abs(transform.position.y-DataBase.Player.transform.position.y)<0.3f) {
                        GetComponent<Base>().IsAttack=true;
                        StartCoroutine(AttackCd());
                        GetComponent<Animator>().Play("Attack1");
                    }else {
                        // The exact-equality check only skips normalizing a zero vector; near
                        // misses still move.
                        if(transform.position!=DataBase.Player.transform.position+new Vector3(10,0,0)) {
                            Vector3 direction=(DataBase.Player.transform.position+new Vector3(10,0,0)-transform.position).normalized;
                            transform.Translate(direction*Time.deltaTime*7);
                        }
                    }
                }
            }
        }
    }

    public void Attack() {
        GetComponent<Skill>().Fir();
    }
    private IEnumerator AttackCd() {
        yield return new WaitForSeconds(0.6f);
        // Clearing IsAttack after 0.6 s lets the next level check start another attack.
        GetComponent<Base>().IsAttack=false;
        GetComponent<Animator>().Play("idle");
    }
}
