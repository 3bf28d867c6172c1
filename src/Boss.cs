/*
 * Boss variant of Base that handles incoming hits. It blocks hits with a shield effect while God
 * is set, plays numbered hurt clips as consecutive hits stack, and calls BossBrain.闪避 from the
 * third hit on. On death it grants the player a skill, removes itself from the shared lists and is
 * destroyed. HurtFly gives an upward push that grows with repeated airborne hits.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class Boss : Base
{
    public override void Falldown()
    {
        base.Falldown();
        DataBase.AudioCenter.PlaySound("14_sound_HardPunch3.wav", transform.position);
        if (health < 0)
        {
            if (GetComponent<Animator>())
            {
                GetComponent<Animator>().Play("Die");
            }
        }
        else
        {
            if (GetComponent<Animator>())
            {
                GetComponent<Animator>().Play("fallground");
            }
        }
    }

    public override void GetAttack(float damage,GameObject attacker)
    {
        // 闪避 does nothing while another ability is running, so this call only sometimes starts a
        // dodge.
        if (Continuitygetattack >= 3)
        {
            GetComponent<BossBrain>().闪避();
        }
        // While God is set, a hit only spawns a shield effect as a child and plays a sound; no
        // damage is applied.
        if (God == true) 
        {
            GameObject shield = Instantiate(DataBase.AllFx["盾"],transform);
            shield.transform.localPosition = new Vector3(0, 0, -0.4f);
            DataBase.AudioCenter.PlaySound("14_sound_HardPunch3.wav");
        }
        if (!God && health > 0)
        {
            DataBase.AudioCenter.PlaySound("14_sound_HardPunch3.wav");
            base.GetAttack(damage,attacker);
            isstop = true;
            GetHurt = true;
            if (attacker != null && attacker != gameObject)
            {
                // The boss turns opposite to the attacker's facing, so the knockback below pushes
                // it away from the attacker.
                FaceDirection = -attacker.GetComponent<Base>().FaceDirection;
            }
            bool cunzai = false;
            DataBase.DC.SpawnFx(DataBase.AllFx["血渍"], transform.position+new Vector3(0,0,-1),10f);
            if (GetComponent<Animator>())
            {
                
                if (!ImmuneGetattack)
                {
                    foreach (AnimationClip clip in GetComponent<Animator>().runtimeAnimatorController.animationClips)
                    {
                        if (clip != null)
                        {
                            // The clip name comes from the hit counter, so a counter of 2 looks
                            // for "gethurt2"; if no such clip exists, the counter stops growing.
                            if (clip.name == "gethurt" + Continuitygetattack.ToString())
                            {
                                cunzai = true;
                            }
                        }
                    }
                }
                if (cunzai && !ImmuneGetattack)
                {
                    GetComponent<Animator>().Play("gethurt" + Continuitygetattack.ToString());
                    Continuitygetattack +=1;
                }
                // health is read after base.GetAttack has run, so this branch catches the hit that
                // brought it to zero or below.
                if (health <= 0)
                {
                    GetComponent<Animator>().Play("Die");
                    DataBase.Player.GetComponent<Base>().SKill[haveskill] = 1;
                    DataBase.AllEnemy.Remove(gameObject);
                    DataBase.CanInteractive.Remove(gameObject);
                    DataBase.DC.Players.Remove(gameObject);
                    DataBase.AudioCenter.PlaySound("爆炸碎石");
                    Instantiate(DataBase.AllFx["爆炸"]).transform.position = transform.position;
                    Destroy(gameObject);
                }
                else if (GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.name == "hurtfly"||(damage>=9&&!ImmuneGetattack))
                {
                    GetComponent<Animator>().Play("hurtfly",0,0);

                }
                else if(!ImmuneGetattack)
                {
                    transform.DOMoveX(transform.position.x - FaceDirection.x * 0.4f, 0.3f);
                }
            }
            else if(!ImmuneGetattack)
            {
                transform.DOMoveX(transform.position.x - FaceDirection.x * 0.4f, 0.3f);
            }

        }
    }
    public void StartBrain()
    {
        if (Continuitygetattack == 1)
        {
            GetHurt = false;
            GetComponent<Animator>().Play("idle");
            GetComponent<Animator>().SetBool("idle", true);
            isstop = false;
        }
    }

    public void HurtFly()
    {
        if (Sky == true)
        {
            // While already airborne, skytime grows by 20 per call and is set to 100 once it has
            // reached 100. For example, 80 becomes 100, and with FaceDirection.x of 1 the force is
            // (-400, 800).
            if (skytime >= 100)
            {
                skytime = 100;
            }
            else
            {
                skytime = skytime + 20;
            }
        }
            Sky = true;
            GetComponent<Rigidbody2D>().AddForce(new Vector2(-FaceDirection.x, 2)*(300+skytime));
    }
    public override void MyStart()
    {
        base.MyStart();
        DataBase.AllEnemy.Add(this.gameObject);
    }
}
