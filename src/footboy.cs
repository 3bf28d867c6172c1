/*
 * Moves a player character around the object named 足球. Before BrainBegin, while not attacking or
 * stopped, it faces the ball, steps toward it and kicks it within 0.5 units. Once BrainBegin is
 * set, 攻击 runs one time: it moves to a fixed spot chosen by its name, attaches a 八卦脚环 effect and
 * sets Ground_y. It then bobs in place and sets isallrepare, which football reads before
 * attacking.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class footboy : MonoBehaviour
{
    public GameObject 足球;
    public GameObject aim;
    private bool attackstarted;
    private bool fly;
    public Vector3 skypos;
    public bool isallrepare;
    private float t;
    private int addnum=1;
    void Start()
    {
        // Found by name once; without an object named 足球 the later calls have no ball to use.
        足球=GameObject.Find("足球");
    }
    private void GotoFootBall() {
        if(足球.transform.position.x-transform.position.x<0)
            GetComponent<Base>().Direction=new Vector3(-1,0,0);
        else
            GetComponent<Base>().Direction=new Vector3(1,0,0);
        Vector3 direction=(足球.transform.position-transform.position).normalized;
        // Each axis of the direction is scaled by a separate random value in [-1, 1]. A step can
        // therefore point away from the ball, giving a jittery approach rather than a straight
        // walk.
        transform.Translate(new Vector2(direction.x*Random.Range(-1f,1f),direction.y*Random.Range(-1f,1f))*Time.deltaTime*3f);
        GetComponent<Animator>().Play("walk");
    }
    private void PlayFootBall() {
        if(Vector3.Distance(足球.transform.position,transform.position)<0.5f) {
            足球.GetComponent<Base>().Sky=true;
            // Kicks along FaceDirection.x and upward with a scale of 200, marking the ball
            // airborne first.
            足球.GetComponent<Rigidbody2D>().AddForce(new Vector2(GetComponent<Base>().FaceDirection.x,1)*200);
        }
    }
    void FixedUpdate()
    {
        
        // The attackstarted flag makes the attack coroutine start only once.
        if(GetComponent<Base>().BrainBegin&&!attackstarted) {
            attackstarted=true;
            StartCoroutine(攻击());

        }else if(!GetComponent<Base>().IsAttack&&!GetComponent<Base>().isstop&&!GetComponent<Base>().BrainBegin) {
            GotoFootBall();
            PlayFootBall();
        }

        // After death alpha drops by 0.01 per physics step, so from 1 it fades out over about 100
        // steps. The colour is also reset to white.
        if(GetComponent<Base>().health<=0&&GetComponent<SpriteRenderer>().color.a>0) {
            GetComponent<SpriteRenderer>().color=new Color(1,1,1,GetComponent<SpriteRenderer>().color.a-0.01f);
        }
        if(fly) {
            // Same bob as used elsewhere: t swings between about -1 and 1 in steps of 0.03 around
            // skypos.
            transform.position=skypos+new Vector3(0,t,0);
            t+=addnum*0.03f;
            if(t>1) {
                addnum=-1;
            }else if(t<-1) {
                addnum=1;
            }
        }
    }
    private IEnumerator 攻击() {
        GetComponent<Base>().ImmuneGetattack=true;
        GetComponent<Base>().Sky=true;
        // Only the names football1 to football4 get a target spot and a Ground_y; any other name
        // stays put and keeps its Ground_y.
        if(gameObject.name=="football1") {
            transform.DOMove(new Vector3(92.67f,-0.71f,-9),1f);
        }else if(gameObject.name=="football2") {
            transform.DOMove(new Vector3(91.25f,-10.88f,-9),1f);
        }else if(gameObject.name=="football3") {
            transform.DOMove(new Vector3(117.65f,-11.48f,-9),1f);
        }else if(gameObject.name=="football4") {
            transform.DOMove(new Vector3(116.23f,-0.96f,-9),1f);
        }
        // The wait is longer than the 1 s move, so the effect and skypos use the arrival position.
        yield return new WaitForSeconds(1.5f);
        GameObject fx=Instantiate(DataBase.AllFx["八卦脚环"]);
        // Needs a fourth child (index 3) to parent the effect to.
        fx.transform.parent=transform.GetChild(3);
        fx.transform.localPosition=new Vector3(0,0,0.001f);
        GetComponent<Animator>().Play("angry");
        if(gameObject.name=="football1") {
            GetComponent<Base>().Ground_y=-6.39f;
        }else if(gameObject.name=="football2") {
            GetComponent<Base>().Ground_y=-13.03f;
        }else if(gameObject.name=="football3") {
            GetComponent<Base>().Ground_y=-13.03f;
        }else if(gameObject.name=="football4") {
            GetComponent<Base>().Ground_y=-6.39f;
        }
        
        fly=true; 
        skypos=transform.position;
        // Set last, after skypos and fly, so football only sees a ready character once it is
        // hovering.
        isallrepare=true;
    }
}
