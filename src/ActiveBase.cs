/*
 * Each physics step, while Open is true, sets the object's z position to half its y.
 */
using UnityEngine;

public class ActiveBase : MonoBehaviour
{
    public bool Open=true;

    #region 伪3D显示网格在Y・2
    void FixedUpdate()
    {
        if(Open)
        {
            transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.y/2);
        }
    }
    #endregion
}
