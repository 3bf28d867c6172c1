/*
 * An enemy that sits hovering in a 无敌 effect and punishes anything near it or hitting it. 释放
 * attaches a fresh 无敌 effect and, once the game has begun, deals 10 damage to a player within 2
 * units, repeating every 3.1 s. MyFixedUpdate bobs the enemy around skypos until its health
 * reaches zero, and Falldown kills it outright.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Roadman : Base
{
    private Vector3 skypos;
    private float t;
    /// <summary>
    /// Sign of the bob step: +1 rises, -1 sinks.
    /// </summary>
    private int addnum=1;
    public override void MyStart()
    {
        DataBase.AllEnemy.Add(gameObject);
        GetComponent<Animator>().Play("sit2");
        skypos=transform.position;
        StartCoroutine(释放());
    }
    public override void GetAttack(float damage,GameObject attacker)
    {
        base.GetAttack(damage,attacker);
        // Every hit with an attacker reflects 3 damage back, so the attacker must carry Base.
        if(attacker!=null) attacker.GetComponent<Base>().GetAttack(3,gameObject);
        // At zero health it plays hurtfly from frame 0, which also ends the hovering in
        // MyFixedUpdate.
        if(health<=0) {
            GetComponent<Animator>().Play("hurtfly",0,0f);
        }
    }
    
    public override void Falldown()
    {
        base.Falldown();
        DataBase.AudioCenter.PlaySound("14_sound_HardPunch3.wav",transform.position);
        Die();
    }
    public void HurtFly() {
        
        // Same skytime growth as in the other HurtFly: 20 per repeat launch, held at 100 once
        // reached.
        if(Sky) {
            skytime=skytime>=100?100:skytime+20;
        }
        Sky=true;
        GetComponent<Rigidbody2D>().AddForce(new Vector2(-FaceDirection.x,2)*(300+skytime));
    }
    private IEnumerator 释放() {
        while(true) {
            
            DataBase.DC.SpawnFx("无敌",transform.position+new Vector3(0,0,-0.1f),100).transform.parent=transform;
            yield return new WaitForSeconds(0.1f);
            if(DataBase.GameBegin) {
                if(Vector3.Distance(DataBase.Player.transform.position,transform.position)<2f) {
                    DataBase.Player.GetComponent<Base>().GetAttack(10,gameObject);
                }
            }
            yield return new WaitForSeconds(3f);
        }
    }
    public override void MyFixedUpdate()
    {
        // Once beaten it leaves hurtfly and the flight to HurtFly and the fall.
        if(health<=0) return;
        GetComponent<Animator>().Play("sit2"); 
        // t rises by 0.03 per step until above 1, then falls until below -1. The enemy therefore
        // bobs about one unit above and below skypos, with about 67 steps per half swing.
        transform.position=skypos+new Vector3(0,t,0);
        t+=addnum*0.03f;
        if(t>1) {
            addnum=-1;
        }else if(t<-1) {
            addnum=1;
        }
    }
}
