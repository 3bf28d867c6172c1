/*
 * Runs a character that sits beside a sand sculpture. Once that sculpture object is gone, the
 * character freezes its animator and becomes immune, then rises. It spawns a replacement sculpture
 * at the saved spot and plays it with backrun set, then settles back and drops its immunity. The
 * nested 沙雕 type plays its animation once, when the player first comes within 2 units after the
 * game begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class BeachManBrain : MonoBehaviour
{
    public GameObject SandBiuld;
    public Vector3 SandPos;
    public bool angry;
    private bool die;
    // Start is called before the first frame update
    public void Start()
    {
        // The position is saved here because SandBiuld is later replaced by a new instance, which
        // is put back on this spot.
        SandPos = SandBiuld.transform.position;
        GetComponent<Animator>().SetBool("idle", false);
        GetComponent<Animator>().Play("sit");
    }

    public void FixedUpdate()
    {
        if (SandBiuld == null && !angry)
        {
            GetComponent<Animator>().speed = 0;
            GetComponent<Base>().ImmuneGetattack = true;
            StartCoroutine(Beginability());
            // angry stops this branch from starting a second coroutine on later physics steps
            // while SandBiuld is still null.
            angry = true;
        }
        // The die flag makes Die run once when health drops below zero.
        if (GetComponent<Base>().health < 0 && !die)
        {
            die = true;
            GetComponent<Base>().Die();
        }
    }
    IEnumerator Beginability()
    {
        yield return new WaitForSeconds(0.5f);
        GetComponent<Animator>().Play("angry");
        Vector3 beforepo=transform.position;
        Tween t = transform.DOMoveY(transform.position.y + 2, 3);
        SandBiuld = Instantiate(DataBase.AllFx["沙雕"]);
        SandBiuld.transform.position = SandPos;
        SandBiuld.GetComponent<沙雕>().backrun = true;
        SandBiuld.GetComponent<沙雕>().IsDestroy = false;
        SandBiuld.GetComponent<沙雕>().speed = 2.5f;
        SandBiuld.GetComponent<沙雕>().Play();
        // angry is cleared only after SandBiuld points at the new instance, so the null check in
        // FixedUpdate stays false and no new cycle starts.
        angry = false;
        yield return t.WaitForCompletion();
        GetComponent<Animator>().Play("idle");
        // Moves back to the y recorded before the rise: 2 units up over 3 seconds, then back down
        // over 1 second.
        t = transform.DOMoveY(beforepo.y, 1);
        yield return t.WaitForCompletion();
        GetComponent<Animator>().Play("sit");
        GetComponent<Animator>().speed = 1;
        SandBiuld.GetComponent<沙雕>().backrun = false;
        SandBiuld.GetComponent<沙雕>().IsDestroy = true;
        SandBiuld.GetComponent<沙雕>().speed = 2.5f;
        GetComponent<Base>().ImmuneGetattack = false;
    }
}

public class 沙雕: NormalAnimation
{
    bool animationplay=true;

    public override void Play()
    {
        PlayAwake = false;
        base.Play();
    }
    private void FixedUpdate()
    {
        if (DataBase.GameBegin && Vector3.Distance(DataBase.Player.transform.position, transform.position) < 2 && animationplay)
        {
            Play();
            // animationplay makes this trigger fire only once per instance.
            animationplay = false;
        }
    }
}
