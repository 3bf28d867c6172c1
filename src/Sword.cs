/*
 * Plays one sword swing per Attack call. The material's _Fade goes from 0 to 1 in 0.2 s, and the
 * blade turns to 60.88 degrees over 0.4 s, then swings on to -353.1 over 0.8 s. 0.2 s into that
 * swing the camera shakes and a SwordSlash10 effect appears for 1 s.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Sword : MonoBehaviour
{
    public void Attack() {
        StartCoroutine(AttackWay());
    }
    private IEnumerator AttackWay() {
        transform.GetComponent<SpriteRenderer>().material.SetFloat("_Fade", 0);
        transform.GetComponent<SpriteRenderer>().material.DOFloat(1,"_Fade",0.2f);
        yield return transform.DORotate(new Vector3(0, 0, 60.88f), 0.4f, RotateMode.FastBeyond360).SetEase(Ease.OutCubic).WaitForCompletion();
        transform.DORotate(new Vector3(0, 0, -353.1f), 0.8f, RotateMode.FastBeyond360).SetEase(Ease.OutCubic);
        yield return new WaitForSeconds(0.2f);
        Camera.main.DOShakePosition(0.5f,0.5f,10,90,true);
        GameObject fx=Instantiate(DataBase.AllFx["SwordSlash10"]);
        fx.transform.position=transform.position;
        Destroy(fx,1f);
        yield return new WaitForSeconds(0.7f);
    }
}
