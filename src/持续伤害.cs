/*
 * A moving damage area. Each physics step it translates by Direction × Speed per second. Every
 * AttackPriod seconds it hits nearby objects tagged AttackTag, and each hit uses one of
 * AttackTimes. It stops hitting when the count is no longer positive.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class 持续伤害 : MonoBehaviour
{
    public float Damage=1;
    public int AttackTimes=1;
    public float AttackPriod=0.4f;
    public float range=1;
    public string AttackTag;
    public Vector2 Direction;
    public float Speed;


    private void Start()
    {
        StartCoroutine(judge());
    }
    /// <summary>
    /// Calling this right after spawning changes the values, because the coroutine reads the fields
    /// again on every pass.
    /// </summary>
    public void Init(float Damage, int AttackTimes, float AttackPriod, float range,string AttackTag, Vector2 Direction, float Speed)
    {
        this.Damage = Damage;  
        this.AttackTimes = AttackTimes;
        this.AttackPriod = AttackPriod;
        this.range = range;
        this.AttackTag = AttackTag;
        this.Direction = Direction;
        this.Speed = Speed;
    }
    IEnumerator judge()
    {
        while(AttackTimes>0)
        {
            List<GameObject> g=DataBase.DC.GetNearestEnemiesRange(transform.position, range);
            // Every matching target found in one scan is hit, even past the count. For example,
            // with AttackTimes 1 and three targets, all three take damage and the count ends at
            // -2.
            foreach(GameObject s in g)
            {
                if(s.tag==AttackTag)
                {
                    s.GetComponent<Base>().GetAttack(Damage);
                    AttackTimes--;
                }
            }
            yield return new WaitForSeconds(AttackPriod);
        }
    }

    private void FixedUpdate()
    {
        // Translate defaults to local space, so Direction is relative to this object's rotation.
        transform.Translate(Direction*Time.deltaTime*Speed);
    }
}
