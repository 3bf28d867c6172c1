using DG.Tweening;
using UnityEngine;

/// <summary>
/// No behaviour yet; attaching it does nothing.
/// </summary>
public class BreathLiight : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
