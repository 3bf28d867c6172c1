using UnityEngine;
using DG.Tweening;
public class 传送 : MonoBehaviour
{
    public bool 翻转= false;
    // Start is called before the first frame update
    void Start()
    {
        // Fades _Fade to 1 over 0.5 s; 翻转 turns it 90 degrees.
        GetComponent<SpriteRenderer>().material.DOFloat(1, "_Fade", 0.5f);
        if (翻转)
        {
            transform.eulerAngles = new Vector3(0,0,90);
        }
    }
}
