/*
 * At start, sets z to half of y, so depth follows height.
 */
using UnityEngine;

public class StaticBase : MonoBehaviour
{
    void Start()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y / 2);
    }
}
