/*
 * Moves a ball along a curve between characters. FixedUpdate starts a throw when the player is
 * near, and setting Ower launches the bounce coroutine. Each throw goes to a random entry of
 * DataBase.DC.Players, and once playtime exceeds 3 the next throw goes to the player instead. A
 * throw at the player ends with a random listed character running its basktballer attack, which
 * clears iscd; other throws clear iscd on landing.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class 篮球 : MonoBehaviour
{
    /// <summary>
    /// Assigning the property starts a throw; bounce writes the field directly at its end, so no
    /// new throw starts.
    /// </summary>
    private GameObject Ower
    {
        get
        {
            return ower;
        }
        set
        {
            ower = value;
            gotoaim();
        }
    }
    public GameObject ower;
    Vector3 beforpos;
    bool beginability;
    public int playtime;
    public bool iscd;

    // Start is called before the first frame update
    void Start()
    {
        beforpos = transform.position;
    }
    void gotoaim()
    {
        StartCoroutine(bounce());
    }

    IEnumerator bounce()
    {
        iscd = true;
        float move = 0;
        float time = 1.5f;
        // Throws to the player take 0.3 seconds and others 1.5. A receiving character loses God
        // during the flight and regains it on arrival.
        if (Ower == DataBase.Player.gameObject)
        {
            time = 0.3f;
        }
        else
        {
            ower.GetComponent<Base>().God = false;
        }
        // move is tweened linearly from 0 to 1 and serves as the curve parameter, so the loops end
        // when the tween finishes.
        DOTween.To(() => move, x => move = x, 1, time).SetEase(Ease.Linear);
        Vector3 dir = ower.transform.position - transform.position;
        float juli = Vector3.Distance(ower.transform.position, transform.position);
        Vector3 Start = beforpos;
        Vector3 End = ower.transform.position;
        if (Ower == DataBase.Player.gameObject)
        {
            End = DataBase.Player.transform.position + new Vector3(0, 7, 0);
        }
        // The control point is raised above the midpoint by the distance plus 5, for example 15
        // units for a target 10 units away.
        Vector3 Mid = MyTools.GetBetweenPoint(Start, End, 0.5f) + new Vector3(0, juli + 5);

        if (Ower != DataBase.Player.gameObject)
        {
            while (move < 1)
            {
                End = ower.transform.position;
                transform.position = MyTools.GetBezierPoint(move, Start, Mid, End);
                yield return new WaitForSeconds(0.01f);
            }
            iscd = false;
            ower.GetComponent<Base>().God = true;
        }
        else
        {
            while (move < 1)
            {
                // The point 7 units above the player is tracked until move reaches 0.8, then
                // frozen for the rest of the flight.
                if (move < 0.8f)
                {
                    End = DataBase.Player.transform.position + new Vector3(0, 7, 0);
                }
                transform.position = MyTools.GetBezierPoint(move, Start, Mid, End);
                yield return new WaitForSeconds(0.01f);
            }
            GameObject ba = getplayer();
            if (ba != null)
            {
                ba.GetComponent<Base>().isstop = true;
                ba.GetComponent<basktballer>().Attack(gameObject);
            }
        }
        // The landing point becomes the start of the next throw.
        beforpos = End;
        ower = null;
        DataBase.AudioCenter.PlaySound("拍篮球", transform.position);
        playtime++;
    }

    void FindBasketball()
    {
        if (Ower == null)
        {
            var sb = getplayer();
            // getplayer still runs first. Once playtime exceeds 3, that is after four throws, the
            // counter resets and the ball goes to the player.
            if (playtime > 3)
            {
                playtime = 0;
                Ower = DataBase.Player.gameObject;
                return;
            }
            if (sb != null) Ower = sb;

        }
    }

    GameObject getplayer()
    {
        bool searching = true;
        int count = 0;
        GameObject gm = null;
        // Makes up to 100 random picks and removes any null entry it hits. It returns null when
        // the list is empty or no pick found a live object.
        while (searching && count < 100)
        {
            count++;
            if (DataBase.DC.Players.Count <= 0)
            {
                break;
            }
            gm = DataBase.DC.Players[Random.Range(0, DataBase.DC.Players.Count)];
            if (gm == null)
            {
                DataBase.DC.Players.Remove(gm);
            }
            if (gm != null)
            {
                searching = false;
            }
        }
        return gm;
    }

    void FixedUpdate()
    {
        // A throw starts only while the player is left of x 249.9 and within 20 units of the ball,
        // and no throw or basktballer attack is pending.
        if (DataBase.GameBegin && DataBase.Player.transform.position.x < 249.9f && Ower == null && DataBase.DC.Players.Count > 0 && !iscd)
        {
            if (Vector3.Distance(DataBase.Player.transform.position, transform.position) < 20)
            {
                FindBasketball();
            }
        }

    }
}
