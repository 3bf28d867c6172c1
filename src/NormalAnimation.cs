/*
 * Flips a SpriteRenderer through the Animation list, once or forever, forward or reversed, holding
 * each frame for speed × 0.035 s. A non-looping run then waits YieldSpawn, sets PlayOver and
 * optionally spawns OverSpawn at Aimpostion. Finally it destroys either the parent or this object
 * after DestroyTime. Play can also be called by hand when PlayAwake is off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NormalAnimation : MonoBehaviour
{
    public List<Sprite> Animation;
    public bool Loop;
    public bool PlayOver;
    [Header("动画播放完毕孵化物体")]
    public GameObject OverSpawn;
    [Header("生成物体的位置")]
    public Transform Aimpostion;
    [Header("孵化物出生的延迟时间,如果想要在动画还没播放完毕就生成动画物体，就可以调整这个参数使得动画内孵化的物体可以提前出生")]
    public float YieldSpawn;
    [Header("销毁时间,一般对孵化物生效")]
    public float DestroyTime;
    [Header("反向播放")]
    public bool backrun;
    public bool PlayAwake = true;
    public bool IsDestroy = true;
    [Header("动画播放速度倍数")]
    public float speed = 1;
    [Header("采用父组件作为销毁")]
    public bool DestroyParent = true;

    void Start()
    {
        if (PlayAwake)
        {
            Play();
        }
    }
    public virtual void Play()
    {
        StartCoroutine(PlayAnimation());
    }
    IEnumerator PlayAnimation()
    {
        // With no frames, the code skips straight to the spawn delay and cleanup.
        if(Animation.Count>0)
        {
            do
            {
                if (!backrun)
                    for (int i = 0; i < Animation.Count; i++)
                    {
                        GetComponent<SpriteRenderer>().sprite = Animation[i];
                        yield return new WaitForSeconds(speed * 0.035f);
                    }
                else
                    for (int i = Animation.Count - 1; i >= 0; i--)
                    {
                        GetComponent<SpriteRenderer>().sprite = Animation[i];
                        yield return new WaitForSeconds(speed * 0.035f);
                    }
            } while (Loop);
        }
 
        yield return new WaitForSeconds(YieldSpawn);
        PlayOver = true;
        if (OverSpawn != null)
        {
            GameObject g = Instantiate(OverSpawn);
            g.name = OverSpawn.name;
            // Aimpostion must be assigned whenever OverSpawn is. The z offset of -0.01 puts the
            // spawn just in front of that point's depth.
            g.transform.position = Aimpostion.position + new Vector3(0, 0, -0.01f);
        
        }


        // When a parent exists and DestroyParent is set, IsDestroy is ignored.
        if (transform.parent!=null&&DestroyParent)
        {
            Destroy(transform.parent.gameObject, DestroyTime);
        }
        else if(IsDestroy)
            Destroy(gameObject, DestroyTime);

    }
 
}
