/*
 * Adds enemy reactions on top of Base. A hit plays a sound and a 血渍 effect, turns the enemy toward
 * its attacker, picks a hurt, hurtfly or Die animation, and pushes it back; under God it only
 * shows a 盾 effect. Falldown plays Die below zero health and fallground otherwise. StartBrain
 * resumes idling, HurtFly launches the body, and MyStart registers the enemy in DataBase.AllEnemy.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyBase : Base
{
    public override void Falldown()
    {
        base.Falldown();
        DataBase.AudioCenter.PlaySound("14_sound_HardPunch3.wav",transform.position);
        // If there is no Animator, Die is called at once instead of playing the Die clip.
        if(health<0) {
            if(GetComponent<Animator>()) {
                GetComponent<Animator>().Play("Die");
            }else {
                Die();
            }
        }else {
            if(GetComponent<Animator>()) {
                GetComponent<Animator>().Play("fallground");
            }
        }
    }
    public override void GetAttack(float damage,GameObject attacker)
    {
        if(God) {
            Instantiate(DataBase.AllFx["盾"],transform).transform.localPosition=new Vector3(0,0,-0.4f);
            DataBase.AudioCenter.PlaySound("14_sound_HardPunch3.wav");
        }
        // Under God, or at zero health, the hit deals no damage; base.GetAttack is reached only on
        // this path.
        if(!God&&health>0) {
            DataBase.AudioCenter.PlaySound("14_sound_HardPunch3.wav");
            base.GetAttack(damage,attacker);
            isstop=true;
            GetHurt=true;
            if(attacker!=null&&attacker!=gameObject) {
                // The enemy faces opposite to the attacker's facing, so a hit from a right-facing
                // attacker turns it left. This feeds the knockback sign below.
                FaceDirection=-attacker.GetComponent<Base>().FaceDirection;
            }
            
            bool isgethurt=false;
            DataBase.DC.SpawnFx(DataBase.AllFx["血渍"],transform.position+new Vector3(0,0,-1),10);
            if(GetComponent<Animator>()) {
                
                if(!ImmuneGetattack) {
                    // Looks for a clip named gethurt plus the counter. With Continuitygetattack 2
                    // it needs gethurt2; if the controller lacks it, no hurt clip plays.
                    foreach(AnimationClip t in GetComponent<Animator>().runtimeAnimatorController.animationClips) {
                        if(t!=null) {
                            if(t.name=="gethurt"+Continuitygetattack)
                                isgethurt=true;
                        }
                    }
                }
                if(isgethurt&&!ImmuneGetattack) {
                    // The post-increment means the next hit looks for gethurt3.
                    GetComponent<Animator>().Play("gethurt"+Continuitygetattack++);
                }
                // Checked after the hurt clip so that Die replaces it on a killing blow.
                if(health<=0) {
                    GetComponent<Animator>().Play("Die");
                    return;
                }
                // A body already in hurtfly restarts it from frame 0, and damage of 9 or more
                // launches it. For example, a 10-damage hit plays hurtfly unless ImmuneGetattack
                // is set.
                if(GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.name=="hurtfly"||(damage>=9&&!ImmuneGetattack)) {
                    GetComponent<Animator>().Play("hurtfly",0,0f);
                    return;
                }
                if(!ImmuneGetattack) {
                    // Slides 0.4 units away from the facing direction over 0.3 s; facing right (x
                    // 1) moves it left.
                    transform.DOMoveX(transform.position.x-FaceDirection.x*0.4f,0.3f);
                }
            }else {
                if(!ImmuneGetattack) {
                    transform.DOMoveX(transform.position.x-FaceDirection.x*0.4f,0.3f);
                }
            }
        }
    }
    public void StartBrain() {
        // Resumes only when Continuitygetattack is exactly 1; it clears GetHurt and isstop and
        // returns to idle.
        if(Continuitygetattack==1) {
            GetHurt=false;
            GetComponent<Animator>().Play("idle");
            GetComponent<Animator>().SetBool("idle",true);
            isstop=false;
        }
    }
    public void HurtFly() {
        
        // A repeat launch while Sky is set raises skytime by 20, holding it at 100 once reached.
        // Starting from 0 it goes 20, 40 … 100, so the force scale 300+skytime climbs to 400.
        if(Sky) {
            skytime=skytime>=100?100:skytime+20;
        }
        Sky=true;
        GetComponent<Rigidbody2D>().AddForce(new Vector2(-FaceDirection.x,2)*(300+skytime));
    }
    public override void MyStart()
    {
        base.MyStart();
        DataBase.AllEnemy.Add(gameObject);
    }
}
