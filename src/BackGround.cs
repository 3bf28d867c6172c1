/*
 * While the game has begun and the player's x lies between dicstance.x and dicstance.y, moves the
 * background horizontally along the player's direction at movespeed times their run speed.
 */
using UnityEngine;

public class BackGround : MonoBehaviour
{
    public float movespeed=0.65f;
    public Vector2 dicstance;
    private void FixedUpdate() 
    {
        if(DataBase.GameBegin&&DataBase.Player.transform.position.x>dicstance.x&&DataBase.Player.transform.position.x<dicstance.y)
        {
            Vector3 dir=DataBase.Player.GetComponent<Base>().Direction;
            float runspeed=DataBase.Player.GetComponent<Base>().RunSpeed;
            dir.y=0;
            // With RunSpeed 7 and movespeed 0.65, this scrolls 4.55 units per second.
            transform.Translate(dir*Time.deltaTime*(runspeed*movespeed));
        }   
    }
}
