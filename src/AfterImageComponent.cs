/*
 * Spawns fading afterimages every 0.02 seconds while neither Base.Seal nor carbrain.stop is set.
 * Each copy of the shadow prefab is placed at the object, faded to zero alpha over 0.5 s and
 * destroyed after 1 s.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class AfterImageComponent : MonoBehaviour
{
    public GameObject shadow;
    void Start()
    {
        StartCoroutine(残影());
    }

    private IEnumerator 残影() {
        while(true) {
            if(!GetComponent<Base>().Seal&&!GetComponent<carbrain>().stop) {
                GameObject shadow=Instantiate(this.shadow);
                shadow.transform.position=transform.position;
                shadow.GetComponent<SpriteRenderer>().DOFade(0,0.5f);
                // Only a leftward Direction flips the copy; otherwise the prefab's own flip is
                // left as it is.
                if(GetComponent<Base>().Direction.x==-1) {
                    shadow.GetComponent<SpriteRenderer>().flipX=true;
                }
                Destroy(shadow,1f);
            }
            yield return new WaitForSeconds(0.02f);
        }
    }
}
