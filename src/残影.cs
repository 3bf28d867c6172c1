/*
 * Leaves an afterimage trail. Every 0.02 s, while the object is unsealed, flying and has a
 * RunSpeed of at least 13, it spawns a copy of shadow. The copy sits slightly behind the object in
 * depth, fades out over 0.1 s and is destroyed after 0.2 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class 残影 : MonoBehaviour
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
            if (!GetComponent<Base>().Seal && GetComponent<Base>().RunSpeed >= 13 && GetComponent<Base>().FlyState)
            {
                GameObject g = Instantiate(shadow);
                g.transform.position = transform.position + new Vector3(0, 0, 0.01f);
                g.GetComponent<SpriteRenderer>().DOFade(0, 0.1f);
                // Only a direction x of exactly -1 mirrors the copy; any other value keeps the
                // prefab's default facing.
                if(GetComponent<Base>().Direction.x==-1)
                {
                    g.GetComponent<SpriteRenderer>().flipX = true;
                }
                Destroy(g, 0.2f);
            }
            yield return new WaitForSeconds(0.02f);
        }

    }
}
