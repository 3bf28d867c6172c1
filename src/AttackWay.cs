/*
 * Component exposing an area attack entry point that takes a range value.
 */
using UnityEngine;

public class AttackWay : MonoBehaviour
{
    public void AoeAttack(float range)
    {
        
    }
}
