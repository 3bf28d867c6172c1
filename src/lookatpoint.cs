/*
 * Acts as a camera pin. While the player is right of this point and less than 11 units past it,
 * the camera holds at this point's x. Once the player is 11 or more units past, it releases the
 * camera and stays inactive.
 */
using UnityEngine;

public class lookatpoint : MonoBehaviour
{
    bool isuse;
    public float distance;

    // Update is called once per frame
    void FixedUpdate()
    {
        if(DataBase.GameBegin)
        {
            distance = Mathf.Abs(DataBase.Player.transform.position.x - transform.position.x);
            // For example, a point at x 100 holds the camera while the player is between 100 and
            // 111 and releases it at 111. A player on the left does nothing.
            if (DataBase.Player.transform.position.x - transform.position.x > 0 && distance < 11 && !isuse)
                Camera.main.GetComponent<MyCamera>().lookpos = transform.position;
            else if (DataBase.Player.transform.position.x - transform.position.x > 0 && distance >= 11 && !isuse)
            {
                isuse = true;
                Camera.main.GetComponent<MyCamera>().lookpos = Vector3.zero;
            }
        }
     
    }
}
