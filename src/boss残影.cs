/*
 * Spawns fading afterimages while BossBrain.正在闪避 is set, checking about every 0.01 seconds for the
 * object's lifetime.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class boss残影 : MonoBehaviour
{
    public GameObject shadow;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(生成残影());
    }

    IEnumerator 生成残影()
    {
        while (true) 
        {
            if (GetComponent<BossBrain>().正在闪避)
            {
                GameObject sha=Instantiate(shadow);
                // The z offset places each copy just behind the boss. Each copy fades in 0.1
                // seconds, is flipped when facing left, and is destroyed after 0.5 seconds.
                sha.transform.position=transform.position + new Vector3(0, 0, 0.01f);
                sha.GetComponent<SpriteRenderer>().DOFade(0, 0.1f);
                if(GetComponent<Base>().Direction.x == -1)
                {
                    sha.GetComponent<SpriteRenderer>().flipX =true;
                }
                Destroy(sha,0.5f);
            }
            yield return new WaitForSeconds(0.01f);
        }
    }
}
