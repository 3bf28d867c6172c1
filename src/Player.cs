/*
 * Drives the player character. After the spawn sequence in MyStart sets animaover, each
 * MyFixedUpdate reads the keyboard into Direction and IsRun, picks animator bools and RunSpeed,
 * and turns J, K and L into attack clips. It then moves the body and wakes the enemies near it.
 * These steps share isstop, IsAttack, attackoder, Seal and holdgameobject with the public methods
 * that end attacks, pick up, throw, jump or fly. Getting hit and flying change the animator
 * controller or the physics constraints, which other methods later reset.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static UnityEngine.Random;

public class Player : Base
{
    /// <summary>
    /// Stays false until the spawn sequence's last callback; while it is false, MyFixedUpdate runs
    /// only the base update and ignores input.
    /// </summary>
    public bool animaover = false;
    /// <summary>
    /// Swapped in by Fly; FlyanimatorNoraml is overwritten in MyStart with the starting controller,
    /// so Falldown can switch back to it.
    /// </summary>
    public RuntimeAnimatorController Flyanimator;
    public RuntimeAnimatorController FlyanimatorNoraml;
    public List<GameObject> AttackFx;
    public int lightattack;
    public int heavyattack;
    /// <summary>
    /// The carried object; while it is set, J and K throw, L is ignored and movement drops to 4;
    /// Throw and HurtFly release it.
    /// </summary>
    public GameObject holdgameobject;
    //在指定位置生成宝剑
    public void SpawnSword(Vector3 pos)
    {
        StartCoroutine(SpawnSwordAnimation(pos));
    }
    /// <summary>
    /// Toggles God on each call, but only when SKill[12] is positive.
    /// </summary>
    public void Isgod()
    {
        //如果角色携带了不倒翁，那么就切换无敌状态
        if (SKill[12] > 0)
        {
            if (God == false)
            {
                God = true;
            }
            else
            {
                God = false;
            }
        }
    }
    //宝剑生成动画
    IEnumerator SpawnSwordAnimation(Vector3 pos)
    {
        // Rises and falls in place over two seconds, because start and end are both pos and the
        // middle point is 9 units higher; the sword also spins one full turn.
        GameObject sword = Instantiate(DataBase.AllFx["Sword"]);
        //设置位置
        sword.transform.position = pos;
        sword.transform.DORotate(new Vector3(0, 0, 360), 2, RotateMode.FastBeyond360);
        float move = 0;
        // The tween drives move linearly from 0 to 1 in 2 seconds; the loop polls it about every
        // 0.01 s and stops once it reaches 1.
        DOTween.To(() => move, x => move = x, 1, 2).SetEase(Ease.Linear);
        Vector3 start = sword.transform.position;
        Vector3 mid = sword.transform.position + new Vector3(0, 9);
        Vector3 end = sword.transform.position;
        while (move < 1)
        {
            sword.transform.position = MyTools.GetBezierPoint(move, start, mid, end);
            yield return new WaitForSeconds(0.01f);
        }
        yield return new WaitForSeconds(0);
    }
    //飞行动画
    public IEnumerator Fly()
    {
        // Input and physics stay locked for the one-second lift: child 0 drops to local y -2.54
        // while the body moves to world y -8.14. Then child 4 is shown and control returns with
        // the flying controller, and FlyState blocks W and S and raises run speed to 16.
        isstop = true;
        Sky = true;
        FlyState = true;
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        transform.GetChild(0).DOLocalMoveY(-2.54f, 1f);
        transform.DOMoveY(-8.14f, 1f);
        yield return new WaitForSeconds(1);
        transform.GetChild(4).gameObject.SetActive(true);
        isstop = false;
        GetComponent<Animator>().runtimeAnimatorController = Flyanimator;
    }
    public override void GetAttack(float damage, GameObject attacker)
    {
        // With God set the hit is absorbed: the 盾 effect is parented to the player at local z -0.4
        // and only the sound plays.
        if (God)
        {
            Instantiate(DataBase.AllFx["盾"], transform).transform.localPosition = new Vector3(0, 0, -0.4f);
            DataBase.AudioCenter.PlaySound("14_sound_HardPunch3.wav");
            return;
        }
        attackoder = false;
        base.GetAttack(damage, attacker);
        isstop = true;
        GetHurt = true;
        DataBase.AudioCenter.PlaySound("14_sound_HardPunch3.wav");
        // The spawn hit in MyStart passes null, so it leaves facing alone; otherwise the player
        // turns opposite to the attacker's facing.
        if (attacker != null && attacker != gameObject)
        {
            FaceDirection = -attacker.GetComponent<Base>().FaceDirection;
        }
        bool hasindex = false;
        DataBase.DC.SpawnFx(DataBase.AllFx["血渍"], transform.position + new Vector3(0, 0, -1), 10);

        if (God == false && health > 0 && GetComponent<Animator>())
        {
            // The numbered hurt clip plays only if the controller has one for the current
            // Continuitygetattack, and then the counter advances; with the counter at 1 it needs
            // gethurt1 and leaves the counter at 2.
            foreach (var a in GetComponent<Animator>().runtimeAnimatorController.animationClips)
            {
                if (a != null)
                {
                    if (a.name == "gethurt" + Continuitygetattack.ToString())
                    {
                        hasindex = true;
                    }
                }
            }
            if (hasindex)
            {
                GetComponent<Animator>().Play("gethurt" + (Continuitygetattack++).ToString());
            }
            if (health <= 0)
            {
                GetComponent<Animator>().Play("Die");
            }
            else if (GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.name == "hurtfly" || damage >= 9)
            {
                // Hits of 9 or more, or any hit while hurtfly is already playing, restart hurtfly
                // from frame 0; lighter hits only push the player 0.4 units against FaceDirection
                // over 0.3 s.
                GetComponent<Animator>().Play("hurtfly", 0, 0);
            }
            else
            {
                //玩家击退效果
                transform.DOMoveX(transform.position.x - FaceDirection.x * 0.4f, 0.3f);
            }
        }
        else
            //玩家击退效果
            transform.DOMoveX(transform.position.x - FaceDirection.x * 0.4f, 0.3f);
    }

    /// <summary>
    /// While the hurt counter is above 1, isstop, GetHurt and IsAttack stay as GetAttack left them.
    /// </summary>
    public void StartBrain()
    {
        //如果连续攻击为1那么人物才可以正常行动
        if (Continuitygetattack == 1)
        {
            GetHurt = false;
            GetComponent<Animator>().Play("idle");
            GetComponent<Animator>().SetBool("idle", true);
            isstop = false;
            IsAttack = false;
        }
    }
    public void HurtFly()
    {
        IsAttack = false;
        if (Sky)
        {
            // Each launch while already airborne adds 20 to skytime: from 80 it goes to 100 and
            // then holds at 100.
            skytime = skytime >= 100 ? 100 : skytime + 20;
        }
        if (holdgameobject != null)
            Throw();
        Sky = true;
        // The launch force is (-FaceDirection.x, 2) × (300 + skytime); facing right with skytime
        // 20, that is (-320, 640).
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        //避免因为卡在地面上导致不能沿着水平方向向上飞
        transform.position = new Vector3(transform.position.x, transform.position.y + 0.01f, transform.position.z);
        //速度归0
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        //向上飞到空中
        GetComponent<Rigidbody2D>().AddForce(new Vector2(-FaceDirection.x, 2) * (300 + skytime));
    }

    public override void Falldown()
    {
        // A health below 0 ends in Die (the clip, or Die() without an Animator); otherwise
        // fallground plays, and then the controller saved in MyStart replaces the flying one.
        DataBase.AudioCenter.PlaySound("14_sound_HardPunch3.wav", transform.position);
        if (health < 0)
        {
            if (GetComponent<Animator>())
            {
                GetComponent<Animator>().Play("Die");
            }
            else
            {
                Die();
            }
        }
        else
        {
            if (GetComponent<Animator>())
            {
                GetComponent<Animator>().Play("fallground");
            }
        }
        GetComponent<Animator>().runtimeAnimatorController = FlyanimatorNoraml;
    }
    void SetAnimation()
    {
        if (!isstop)
        {
            //角色运动情况
            if (Direction != Vector3.zero)
            {
                GetComponent<Animator>().SetBool("idle", false);
                // Speeds by state: run 13, run while flying 16, walk 7, and carrying forces a walk
                // at 4.
                if (holdgameobject == null)
                {
                    if (IsRun)
                    {
                        RunSpeed = 13;
                        if (FlyState)
                            RunSpeed = 16;
                        GetComponent<Animator>().SetBool("Run", true);
                        GetComponent<Animator>().SetBool("walk", false);
                    }
                    else
                    {
                        RunSpeed = 7;
                        GetComponent<Animator>().SetBool("walk", true);
                        GetComponent<Animator>().SetBool("Run", false);
                    }
                }
                else
                {
                    IsRun = false;
                    RunSpeed = 4;
                    GetComponent<Animator>().SetBool("walk", true);
                }
            }
            else
            {
                // Idle is set only when standing still and not attacking, so it does not cut off
                // an attack clip.
                if (Direction == Vector3.zero && IsAttack == false)
                {
                    GetComponent<Animator>().SetBool("Run", false);
                    GetComponent<Animator>().SetBool("walk", false);
                    GetComponent<Animator>().SetBool("idle", true);
                    IsRun = false;
                }
            }
        }

    }
    void PlayerMove()
    {
        // Distance per call is Direction × deltaTime × RunSpeed; walking right at 7 with a 0.02 s
        // step moves 0.14 units.
        if (IsAttack == false && isstop == false && Seal == false)
            transform.Translate(Direction * Time.deltaTime * RunSpeed);
    }

    public void AttackFire()
    {
        if (SKill[1] > 0)
            GetComponent<Skill>().Fir();
    }
    public void AttackOver()
    {
        // Advancing ContinuityAttack makes the next J or K press look for the next numbered clip
        // in AttackAnimation.
        ContinuityAttack++;
        GetComponent<Animator>().SetBool("walk", false);
        GetComponent<Animator>().SetBool("idle", true);
        GetComponent<Animator>().Play("idle");
        IsAttack = false;
    }
    public void HoldupOver()
    {
        //如果没拿东西就把标志位关闭
        if (holdgameobject == null)
        {
            IsAttack = false;
            GetComponent<Animator>().SetBool("holdup", false);
            GetComponent<Animator>().SetBool("Run", false);
            GetComponent<Animator>().SetBool("idle", true);
            GetComponent<Animator>().Play("idle");
        }
        else
        {
            // When something was picked up, the holdup bool stays set, so the carrying pose lasts
            // until Throw clears it.
            IsAttack = false;
            GetComponent<Animator>().SetBool("idle", true);
        }
    }
    public void Holdup()
    {
        GetComponent<Animator>().SetBool("holdup", true);
        // Names containing Sword start Fly, and names containing 医疗包 set health and the health bar
        // to 200; both remove the item from CanInteractive first.
        GameObject pickup = DataBase.DC.GetNearestInteractive(transform.position, 3.5f);
        if (pickup != null && pickup.gameObject.name.Contains("Sword"))
        {
            DataBase.CanInteractive.Remove(pickup);
            Destroy(pickup);
            StartCoroutine(Fly());
            pickup = null;
        }
        else if (pickup != null && pickup.gameObject.name.Contains("医疗包"))
        {
            DataBase.CanInteractive.Remove(pickup);
            health = 200;
            DataBase.PlayerHealthBar = 200;
            Destroy(pickup);
            pickup = null;
        }
        else if (pickup != null)
        {
            // Any other item is opened, re-parented onto child 1 at local zero and marked as held,
            // so it needs ActiveBase, Interactive and Base components.
            pickup.GetComponent<ActiveBase>().Open = true;
            pickup.transform.DOMove(transform.GetChild(1).position, 0.2f);
            pickup.transform.DORotate(pickup.transform.eulerAngles + new Vector3(0, 0, pickup.transform.eulerAngles.z + 90), 0.2f);
            pickup.transform.parent = transform.GetChild(1);
            pickup.transform.localPosition = Vector3.zero;
            holdgameobject = pickup;
            pickup.GetComponent<Interactive>().holder = this.gameObject;
            pickup.GetComponent<Base>().Sky = true;
        }
        // The SKill[5] imprison runs on every Holdup, whether or not anything was picked up, 5
        // units ahead along FaceDirection.
        if (GetComponent<Base>().SKill[5] > 0)
        {
            GetComponent<Skill>().Imprison(transform.position + FaceDirection * 5, this.gameObject);
        }
    }
    public void Throw()
    {
        if (holdgameobject != null)
        {
            holdgameobject.transform.parent = null;
            holdgameobject.GetComponent<Interactive>().holder = null;
            holdgameobject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            // Airborne again, so the throw lands at the height it left from.
            holdgameobject.GetComponent<Base>().Sky = true;
            holdgameobject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            // Velocity is zeroed first, so the throw force alone sets the motion; facing right,
            // that force is (1700, 850).
            holdgameobject.GetComponent<Rigidbody2D>().AddForce(new Vector2(FaceDirection.x, 0.5f) * 1700);
            GetComponent<Animator>().SetBool("holdup", false);
            holdgameobject.GetComponent<ActiveBase>().Open = false;
            isstop = false;
            IsAttack = false;
            holdgameobject = null;
        }
    }
    //播放指定音效
    public void PlaySound(string SoundName)
    {
        DataBase.AudioCenter.PlaySound(SoundName);
    }

    //攻击
    public void Attack(float damage)
    {
        //范围内搜索敌人
        List<GameObject> targets = DataBase.DC.GetNearestEnemies(transform.position, NormAttackRange);
        foreach (var a in targets)
        {
            //对目标造成伤害
            if (a != gameObject)
            {
                // God targets still receive GetAttack; they also get a random AttackFx effect
                // drawn just in front of them at z -0.0001.
                if (a.GetComponent<Base>().God)
                {
                    DataBase.DC.SpawnFx(AttackFx[Random.Range(0, AttackFx.Count)], a.transform.position + new Vector3(0, 0, -0.0001f), 1);
                }
                a.GetComponent<Base>().GetAttack(damage, this.gameObject);
            }
        }
    }
    public void SpawnAttackFx()
    {
        DataBase.DC.SpawnFx(DataBase.AllFx["拳头烟雾"], transform.position + new Vector3(0, -1.69f, 0.0001f), 10);
    }
    public void AoeAttack()
    {
        // Every result within 4 units except the player itself takes a fixed 10 damage.
        foreach (var a in DataBase.DC.GetNearestEnemiesRange(transform.position, 4))
        {
            if (a != gameObject)
                a.GetComponent<Base>().GetAttack(10, gameObject);
        }
    }
    public void Jump(float Hight)
    {
        StartCoroutine(jumanimation(Hight));
    }
    IEnumerator jumanimation(float Hight)
    {
        float move = 0;
        DOTween.To(() => move, x => move = x, 1, 0.5f).SetEase(Ease.Linear);
        Vector3 start = transform.position;
        // The middle point shifts only x, so the path is a line with no arc: with Hight 1 facing
        // (1, 0), it goes from x to x + 4 through x + 2 in 0.5 s.
        Vector3 mid = transform.position + new Vector3(FaceDirection.x * Hight * 2, 0);
        Vector3 end = transform.position + FaceDirection * Hight * 4;
        while (move < 1)
        {
            transform.position = MyTools.GetBezierPoint(move, start, mid, end);
            yield return new WaitForSeconds(0.01f);
        }
    }
    public void RealJump(float Hight)
    {
        StartCoroutine(Realjumanimation(Hight));
    }
    IEnumerator Realjumanimation(float Hight)
    {
        // ActiveBase is closed and the shadow (child 0) is unparented, so the shadow stays at its
        // starting y while the body arcs through a point Hight × 2 up.
        GetComponent<ActiveBase>().Open = false;
        float move = 0;
        
        DOTween.To(() => move, x => move = x, 1, 0.5f).SetEase(Ease.Linear);
        GameObject shadow = transform.GetChild(0).gameObject;
        shadow.transform.parent = null;
        float shadow_y = shadow.transform.position.y;

        Vector3 start = transform.position;
        Vector3 mid = transform.position + new Vector3(FaceDirection.x * Hight * 2, Hight*2);
        Vector3 end = transform.position + FaceDirection * Hight * 4;
        while (move < 1)
        {
            transform.position = MyTools.GetBezierPoint(move, start, mid, end);
            shadow.transform.position = new Vector3(transform.position.x, shadow_y, transform.position.z + 0.001f);
            yield return new WaitForSeconds(0.01f);
        }
        shadow.transform.position = new Vector3(transform.position.x, shadow_y, transform.position.z + 0.001f);
        // The body is put back on its starting y and the shadow is re-parented, so a jump leaves
        // the ground y unchanged.
        transform.position = new Vector3(transform.position.x, start.y, transform.position.z);
        shadow.transform.parent = transform;
        GetComponent<ActiveBase>().Open = true;
    }

    /// <summary>
    /// True when the controller has a clip named the gesture plus ContinuityAttack, such as 马步冲拳2
    /// when the counter is 2.
    /// </summary>
    bool judgehavegesture(string gestruename)
    {
        bool ishave = false;
        foreach (AnimationClip clip in GetComponent<Animator>().runtimeAnimatorController.animationClips)
        {
            if (clip != null)
            {
                if (clip.name == gestruename + ContinuityAttack.ToString())
                {
                    ishave = true;
                    break;
                }
            }
        }
        return ishave;
    }
    void AttackAnimation(int type)
    {
        if (IsAttack == false)
        {
            string state = "";
            bool canplay = false;
            bool begins0 = false;
            // Types 1, 2 and 4 are combo attacks that play only if their numbered clip exists;
            // types 3, 5, 6, 7 and 8 always play their fixed clip from the start.
            switch (type)
            {
                case 1:
                    state = "马步冲拳";
                    canplay = judgehavegesture(state);
                    break;
                case 2:
                    state = "马步重拳";
                    canplay = judgehavegesture(state);
                    break;
                case 3:
                    state = "冲刺轻拳1";
                    canplay = true;
                    begins0 = true;
                    break;
                case 4:
                    state = "冲刺重拳";
                    canplay = judgehavegesture(state);
                    break;
                case 5:
                    state = "holdup";
                    canplay = true;
                    begins0 = true;
                    break;
                case 6:
                    state = "throw";
                    canplay = true;
                    begins0 = true;
                    break;
                case 7:
                    state = "throw";
                    canplay = true;
                    begins0 = true;
                    break;
                case 8:
                    state = "冲刺铁拳1";
                    canplay = true;
                    begins0 = true;
                    break;
            }
           
            // Starting a clip clears running and Direction and sets IsAttack, which stops
            // PlayerMove and further AttackAnimation calls until something like AttackOver clears
            // it.
            if (canplay)
            {
                IsRun = false;
                IsAttack = true;
                Direction = Vector2.zero;
                GetComponent<Animator>().SetBool("idle", false);
                GetComponent<Animator>().SetBool("walk", false);
                if (begins0)
                    GetComponent<Animator>().Play(state, 0, 0);
                else
                    GetComponent<Animator>().Play(state + ContinuityAttack.ToString(), 0, 0);
            }
        }

    }

    void GetKeyDown()
    {
        // Movement keys are read only with no attack key held, while not stopped and not sealed;
        // the zeroing below always runs, so releasing a key stops that axis even while locked.
        if (attackoder == false && isstop == false && Seal == false)
        {
            if (Input.GetKey(KeyCode.A))
            {
                // With DataBase.boss set, x is held between 503.05 and 542.55.
                if (DataBase.boss && transform.position.x < 503.05)
                    Direction.x = 0;
                else
                    Direction.x = -1;
            }
            // D is read after A, so holding both moves right.
            if (Input.GetKey(KeyCode.D))
            {
                if (DataBase.boss && transform.position.x > 542.55)
                    Direction.x = 0;
                else
                    Direction.x = 1;
            }
            // Vertical input moves at half rate, is confined to y between -16.61432 and -5.48, and
            // is ignored while flying.
            if (Input.GetKey(KeyCode.W) && FlyState == false)
            {
                Direction.y = 0.5f;
                if (transform.position.y > -5.48f)
                {
                    Direction.y = 0;
                }
            }
            if (Input.GetKey(KeyCode.S) && FlyState == false)
            {
                Direction.y = -0.5f;
                if (transform.position.y < -16.61432f)
                {
                    Direction.y = 0;
                }
            }
            if (Input.GetKey(KeyCode.LeftShift))
            {
                IsRun = true;
            }
            else
            {
                IsRun = false;
            }
        }
        if (!(Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D)))
        {
            Direction.x = 0;
        }
        if (!(Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S)))
        {
            Direction.y = 0;
        }

    }

    void AttackOder()
    {
        if (isstop == false && Seal == false)
        {
            // J plays 1 standing, 3 running or 6 when holding; K plays 2, 4 or 7; L plays 5 or,
            // when running, 8, only with empty hands. attackoder stays true while any of these
            // keys is held, which pauses GetKeyDown.
            if (Input.GetKey(KeyCode.J))
            {
                attackoder = true;
                if (holdgameobject == null)
                    AttackAnimation(IsRun == false ? 1 : 3);
                else
                    AttackAnimation(6);
            }
            if (Input.GetKey(KeyCode.K))
            {
                attackoder = true;
                if (holdgameobject == null)
                    AttackAnimation(IsRun == false ? 2 : 4);
                else
                    AttackAnimation(7);
            }
            if (Input.GetKey(KeyCode.L) && holdgameobject == null)
            {
                attackoder = true;
                AttackAnimation(IsRun == false ? 5 : 8);
            }
            if (!(Input.GetKey(KeyCode.J) || Input.GetKey(KeyCode.K) || Input.GetKey(KeyCode.L)))
            {
                attackoder = false;
            }
        }
    }
    public void SpawnMonster()
    {
        // The player is in AllEnemy too and, at distance 0, always gets BrainBegin set.
        foreach (var a in DataBase.AllEnemy)
        {
            if (Vector2.Distance(a.transform.position, transform.position) < 30)
            {
                a.GetComponent<Base>().BrainBegin = true;
            }
            else
            {
                a.GetComponent<Base>().BrainBegin = false;
            }
        }
    }
    public override void MyFixedUpdate()
    {
        base.MyFixedUpdate();
        // The order matters: input sets Direction, SetAnimation picks RunSpeed, AttackOder may
        // zero Direction and set IsAttack, and only then does PlayerMove translate.
        if (animaover)
        {
            GetKeyDown();
            SetAnimation();
            AttackOder();
            PlayerMove();
            SpawnMonster();
        }
    }

    public override void MyStart()
    {
        base.MyStart();
        FlyanimatorNoraml = GetComponent<Animator>().runtimeAnimatorController;
        DataBase.AllEnemy.Add(gameObject);
        DataBase.GameBegin = true;
        //出生动画
        Sequence sequence = DOTween.Sequence();
        sequence.AppendInterval(0.2f);
        // Timeline: at 0.2 s a 4-damage hit with no attacker, at 0.4 s a sound and effect, and at
        // 3.0 s control starts and idle plays.
        sequence.AppendCallback(() => { GetComponent<Base>().GetAttack(4, null); });
        sequence.AppendInterval(0.2f);
        sequence.AppendCallback(() =>
        {
            DataBase.AudioCenter.PlaySound("24_sound_GoodSmack1.wav");
            DataBase.DC.SpawnFx("attackfx4", transform.position, 1);
        });
        sequence.AppendInterval(2.6f);
        sequence.AppendCallback(() => { animaover = true; GetComponent<Animator>().Play("idle"); });
    }
}
