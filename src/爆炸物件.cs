/*
 * An object that registers in AllEnemy and explodes on Die, playing a sound and effect and dealing
 * 20 damage to everything within 6 units except itself, then destroys itself.
 */
using DG.Tweening;
using UnityEngine;

public class 爆炸物件 : Base
{
    public override void Die()
    {
        print("死了");
        base.Die();
        DataBase.AudioCenter.PlaySound("30_sound_explosion6");
        DataBase.DC.SpawnFx("爆炸", transform.position, 10f);
        foreach (var a in DataBase.DC.GetNearestEnemiesRange(transform.position, 6))
        {
            if (a != gameObject)
            {
                a.GetComponent<Base>().GetAttack(20f, gameObject);
            }
        }
        Destroy(gameObject);
    }

    public override void Falldown()
    {
        base.Falldown();        
        // Each landing costs it 4 damage, and it explodes once Health reaches 0.
        GetAttack(4, gameObject);
        if (Health <= 0)
        {
            Die();
        }
    }

    public override void MyStart()
    {
        base.MyStart();
        DataBase.AllEnemy.Add(gameObject);
    }
}
