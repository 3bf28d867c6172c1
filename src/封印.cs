/*
 * After a 0.4-second delay, sets Seal on every enemy within 6 units except self, which stops a
 * sealed Player from moving or attacking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class 封印 : MonoBehaviour
{
    public GameObject self;
    void Start()
    {
        StartCoroutine(封());
    }
    IEnumerator 封()
    {
        yield return new WaitForSeconds(0.4f);
        foreach (var a in DataBase.DC.GetNearestEnemiesRange(transform.position, 6))
        {
            if (a != self)
            {
                a.GetComponent<Base>().Seal = true;
            }
        }
    }
}
