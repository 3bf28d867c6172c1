/*
 * Tweens the car 38 units right over 4 s, easing out, while both wheels spin 3000 degrees over 8
 * s. At the stop it plays the first child's NormalAnimation and waits 1.5 s. It then drives 70
 * more units, easing in, and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class 汽车 : MonoBehaviour
{
    public GameObject[] 轮胎;
    void Start()
    {
        StartCoroutine(动画());
        轮胎[0].transform.DORotate(new Vector3(0f,0f,3000f),8f,RotateMode.FastBeyond360);
        轮胎[1].transform.DORotate(new Vector3(0f,0f,3000f),8f,RotateMode.FastBeyond360);
    }
    IEnumerator 动画()
    {
        Tweener drivecar=transform.DOMoveX(transform.position.x+38,4).SetEase(Ease.OutSine);
        yield return drivecar.WaitForCompletion();
        drivecar.Kill();
        transform.GetChild(0).GetComponent<NormalAnimation>().Play();
        yield return new WaitForSeconds(1.5f);
        // The second move starts from wherever the first ended.
        drivecar=transform.DOMoveX(transform.position.x+70,4).SetEase(Ease.InSine);
        yield return drivecar.WaitForCompletion();
        Destroy(gameObject);
    }
}
