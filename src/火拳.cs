/*
 * Moves a fist object along Direction at 20 units per second. Each frame, until it has hit
 * something, it strikes every target within NormAttackRange except self for 10 damage with effects
 * and sound; 火拳结束 destroys it.
 */
using System.Collections.Generic;
using UnityEngine;

public class 火拳 : Base
{
    public GameObject self;
    bool attack = false;
    public void 火拳开始()
    {
        List<GameObject> targets = DataBase.DC.GetNearestEnemies(transform.position, NormAttackRange);
        // With self unset nothing is hit, and attack stays false, so the search repeats every
        // frame.
        if (self != null)
        {
            foreach (var a in targets)
            {
                //对目标造成伤害
                if (a != self)
                {
                    DataBase.DC.SpawnFx("拳头火", transform.position, 1f);
                    DataBase.DC.SpawnFx("血渍", transform.position, 1f);
                    a.GetComponent<Base>().GetAttack(10, gameObject);
                    DataBase.AudioCenter.PlaySound("14_sound_HardPunch3.wav");
                    attack = true;
                }
            }
        }
    }
    public void 火拳结束()
    {
        Destroy(gameObject);
    }
    void Update()
    {
        transform.Translate(Direction * Time.deltaTime * 20f);
        if (attack == false)
        {
            火拳开始();
        }
    }
}
