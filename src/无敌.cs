/*
 * Holds a self reference and a Play method whose body is empty.
 */
using UnityEngine;

public class 无敌 : MonoBehaviour
{
    public GameObject self;
    public void Play()
    {
    }
}
