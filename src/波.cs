/*
 * Boom gives damage (default 20) with a null attacker to each object within attackrange (default
 * 6) whose tag differs from the shooter's, then destroys itself after one second.
 */
using DG.Tweening;
using UnityEngine;

public class 波 : MonoBehaviour
{
    public GameObject shooter;
    public float attackrange = 6f;
    public float damage = 20f;
    public void Boom()
    {
        foreach (var a in DataBase.DC.GetNearestEnemiesRange(transform.position, attackrange))
        {
            if (a != shooter && a.tag != shooter.tag)
            {
                a.GetComponent<Base>().GetAttack(damage, null);
            }
        }
        Destroy(gameObject, 1);
    }
}
