/*
 * Plays the sit animation and spins its parent 300 degrees per second while alive and not sealed.
 * A coroutine runs every 0.1 s once the game begins. It deals 10 damage to a player within 2
 * units, about 100 per second of contact. It also keeps this object invulnerable unless the
 * player's SKill[1] is positive.
 */
using UnityEngine;
using System.Collections;

public class RotateManBrain : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Animator>().Play("sit");
        StartCoroutine(attack());
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (GetComponent<Base>().Health > 0 && !GetComponent<Base>().Seal)
            transform.parent.Rotate(0, 0, 300 * Time.deltaTime);
    }

    IEnumerator attack()
    {
        while (true)
        {
            if (DataBase.GameBegin)
            {
                if (Vector3.Distance(DataBase.Player.transform.position, transform.position) < 2f)
                {
                    DataBase.Player.GetComponent<Base>().GetAttack(10, gameObject);
                    DataBase.AudioCenter.PlaySound("14_sound_HardPunch3.wav");
                }
                // The God flag is re-evaluated every tick, so it follows the player's skill
                // counter as it changes.
                if (DataBase.Player.GetComponent<Base>().SKill[1] > 0)
                    GetComponent<Base>().God = false;
                else
                    GetComponent<Base>().God = true;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
}
