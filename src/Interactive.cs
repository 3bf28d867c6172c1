/*
 * Adds its own game object to DataBase.CanInteractive when the component starts.
 */
using UnityEngine;

public class Interactive : MonoBehaviour
{
    public GameObject holder;
    void Start()
    {
        DataBase.CanInteractive.Add(gameObject);
    }

}
