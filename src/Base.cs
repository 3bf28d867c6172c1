/*
 * Shared character component. It owns health, airborne physics, facing and two combo counters. The
 * Health setter pushes health ratios into the DataBase bars and raises death flags. Sky switches
 * between a Rigidbody2D fall and a frozen grounded state, and Update lands the character when it
 * drops back to Ground_y. Two coroutines decay the combo cooldowns. Subclasses plug in through
 * MyStart, MyFixedUpdate, Falldown, GetAttack and Die.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Base : MonoBehaviour
{
    [HideInInspector]
    public bool FlyState;
    [HideInInspector]
    public int[] SKill=new int[13];
    /// <summary>
    /// Both counters rest at 1. Each goes back to 1 once its cooldown below has counted down to
    /// zero.
    /// </summary>
    int continuitygetattack=1;
    float recovergetattackcd=0.1f;
    int continuityattack=1;
    float recoverContinuityAttackCd=0.1f;
    public int Continuitygetattack
    {
        get{return continuitygetattack;}
        // Assigning 1 is ignored entirely. Any other value is stored and opens a fresh 0.5 s
        // window before getattackrecover resets it.
        set
        {
            if(value!=1)
            {
                continuitygetattack=value;
                recovergetattackcd=0.5f;
            }
        }
    }
    public int ContinuityAttack
    {
        get{return continuityattack;}
        // Every assignment, including 1, restarts the 0.5 s window.
        set
        {
            continuityattack=value;
            recoverContinuityAttackCd=0.5f;
        }
    }
    bool seal;
      public bool Seal
    {
        get{return seal;}
        // Setting true spawns the seal effect and clears the flag after 2 s. Repeated true
        // assignments start overlapping coroutines, and the earliest one to finish clears it.
        set
        {
            seal=value;
            if(value==true)
            {
                DataBase.DC.SpawnFx("封",transform.position,2);
                StartCoroutine(SealRestart());
            }
        }
    }
    IEnumerator SealRestart()
    {
        yield return new WaitForSeconds(2);
        seal=false;
    }

    public float skytime=1;
    public bool abilitybreak;
    public Vector3 Direction=new Vector3(1,1,0);
    public Vector3 FaceDirection=new Vector3(1,0,0);
    public bool face=true;
    public int haveskill;

    public float NormAttackRange=4.5f;
    public bool BrainBegin;

    public bool ImmuneGetattack;
    public bool God;
    public float RunSpeed=7;
    
    bool sky;
    /// <summary>
    /// 人是否在空中
    /// </summary>
    public bool Sky
    {
        get{return sky;}
        // Going airborne disables ActiveBase so z is no longer tied to y. It also ensures a
        // Rigidbody2D with gravity 3, unfreezes it and zeroes its velocity.
        set
        {
            sky=value;
            if(sky)
            {
                if(GetComponent<ActiveBase>())
                {
                        GetComponent<ActiveBase>().Open=false;
                }
                if(gameObject.GetComponent<Rigidbody2D>()==null)
                {
                    gameObject.AddComponent<Rigidbody2D>();
                    gameObject.GetComponent<Rigidbody2D>().gravityScale=3;
                }
                GetComponent<Rigidbody2D>().constraints=RigidbodyConstraints2D.None;
                // The 0.01 lift keeps Update's landing test (y <= Ground_y) from firing on the
                // very next frame.
                transform.position=new Vector3(transform.position.x,transform.position.y+0.01f,transform.position.z);
                GetComponent<Rigidbody2D>().velocity=Vector2.zero;
            }
            else
            {
                // Snaps back to the recorded ground height. This branch assumes a Rigidbody2D
                // exists, which only the true branch adds.
                transform.position=new Vector3(transform.position.x,Ground_y,transform.position.z);
                GetComponent<Rigidbody2D>().constraints=RigidbodyConstraints2D.FreezeAll;
                if(GetComponent<ActiveBase>())
                {
                    GetComponent<ActiveBase>().Open=true;
                }
            }
        }
    }
    [HideInInspector]
    public float Ground_y;
    public float MaxHealth;
    public float health;

    public bool isstop;
    public bool IsAttack;

    public bool GetHurt;
    public bool IsRun;
    public bool attackoder;
    /// <summary>
    /// 角色血量
    /// </summary>
    public float Health
    {
        get{return health ;}
        // The ratio goes to the player bar for names containing "Player" and to the shared
        // NormalBar otherwise. For example, 50 of 200 gives 0.25. At zero or below the object
        // leaves AllEnemy and becomes God, but Die is not called here.
        set
        {
            health=value;
            if(gameObject.name.Contains("Player"))
            {
                DataBase.PlayerHealthBar=health/MaxHealth;
            }
            else
            {
                DataBase.NormalBar=health/MaxHealth;
            }
            if(health<=0)
            {
            DataBase.AllEnemy.Remove(gameObject);
            God=true;
               if(gameObject.name.Contains("Boss"))
                {
                    DataBase.bossdie=true;
                }
               else if(gameObject.name.Contains("Player"))
               {
                    DataBase.Playerdie=true;
               }
            }
        }
    }
    /// <summary>
    /// Subtracts through the Health setter so the bars and death flags update.
    /// </summary>
    public virtual void GetAttack(float damage,GameObject attacker=null)
    {
        Health-=damage;
        abilitybreak=true;
    }
    public virtual void Die()
    {
        // Grants the player the skill slot at index haveskill, which must be 0..12 since SKill has
        // 13 slots.
        DataBase.Player.GetComponent<Base>().SKill[haveskill]=1;
        // Unregisters from every DataBase list before deactivating; destruction follows 3 s later.
        DataBase.AllEnemy.Remove(gameObject);
        DataBase.CanInteractive.Remove(gameObject);
        DataBase.DC.Players.Remove(gameObject);
        gameObject.SetActive(false);
        Destroy(gameObject,3);
    }
    /// <summary>
    /// Only a Direction.x of exactly 1 or -1 changes the facing, and isstop holds the current
    /// facing. face is true when facing left. The scale x takes FaceDirection's sign and keeps its
    /// size.
    /// </summary>
    void TurnFace()
    {
        if(!isstop)
        {
            switch (Direction.x)
            {
                case 1:
                    FaceDirection.x=1;
            
                break;
                case -1:
                    FaceDirection.x=-1;
                break;
            }
        }
        if(FaceDirection.x==-1)
        {
            face=true;
        }
        else if(FaceDirection.x==1)
        {
            face=false;
        }
        transform.localScale=new Vector3(FaceDirection.x*Mathf.Abs(transform.localScale.x),transform.localScale.y,transform.localScale.z);
    }
    public virtual void Falldown()//摔倒
    {

    }
    public virtual void MyFixedUpdate()
    {

    }
    private void FixedUpdate() 
    {
        // Facing is settled before the subclass step runs.
        TurnFace();
        MyFixedUpdate();
    }
    /// <summary>
    /// While grounded, the current y is recorded as the landing height. While airborne, reaching
    /// that height stops the body, lands it, resets skytime to 1 and calls Falldown.
    /// </summary>
    void Update()
    {
        if(!sky)
        {
            Ground_y=transform.position.y;
        }
        else 
        {
            if(transform.position.y<=Ground_y)
            {
                GetComponent<Rigidbody2D>().velocity=Vector2.zero;
                Sky=false;
                skytime=1;
                Falldown();
            }
        }
    }
    public virtual void MyStart()
    {

    }
    public void Start()
    {
        // The inspector value of health becomes MaxHealth, so health must be set before Start.
        MaxHealth=health;
        DataBase.NormalBar=0f;
        StartCoroutine(getattackrecover());
        StartCoroutine(AttackCCd());
        MyStart();
    }
    /// <summary>
    /// Each step waits at least one frame, so a 0.5 cooldown needs about 50 steps. The countdown
    /// pauses in the air, keeping the hit combo alive while airborne.
    /// </summary>
    IEnumerator getattackrecover()
    {
        while(true)
        {
            if(recovergetattackcd>0&&!sky)
            {
                recovergetattackcd-=0.01f;
            }
            else if(!sky)
            {
                continuitygetattack=1;
            }
            yield return new WaitForSeconds(0.01f);
        }
    }
     /// <summary>
     /// The same decay without the airborne pause.
     /// </summary>
     IEnumerator AttackCCd()
    {
        while(true)
        {
            if(recoverContinuityAttackCd>0)
            {
                recoverContinuityAttackCd-=0.01f;
            }
            else
            {
                continuityattack=1;
            }
            yield return new WaitForSeconds(0.01f);
        }
    }
}
