/*
 * Each physics step, moves this object to 4.69 units below the main camera and recomputes its
 * bounds.
 */
using UnityEngine;

public class MapCenter : MonoBehaviour
{
    public float Left;
    public float Right;
    public float Top;
    public float Bottom;
    void FixedUpdate()
    {
 
        // The two-argument Vector3 sets z to 0, so the camera's depth is not copied.
        transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y-4.69f);
        // The bounds are lopsided: 10 units left and right, 7 up, and 4 down from the new
        // position.
        Left = transform.position.x-10;
        Right = transform.position.x + 10;
        Top = transform.position.y + 7;
        Bottom = transform.position.y -4;
    }

}
