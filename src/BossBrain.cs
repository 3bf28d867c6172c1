/*
 * Boss AI driven from FixedUpdate. On each physics step it sets Direction toward the player and,
 * when idle, rolls a random action. The options are a tornado shot, a dash that chains into an
 * uppercut and then the sword attack, the sword attack alone, or walking toward a point beside the
 * player. The tornado, dash, dodge and sword actions set the private ability flag and
 * Base.IsAttack, and clear them in a later DOTween sequence callback, so actions cannot overlap.
 * The dash and the dodge raise Base.God to block hits, and 正在闪避 is exposed while the dodge runs.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossBrain : MonoBehaviour
{

    bool ability;
    public bool 正在闪避;
   /// <summary>
   /// Returns 1 when the boss is right of x 523 and -1 otherwise; callers use it as the sign of
   /// horizontal offsets from the player.
   /// </summary>
   int 选择屏幕部分()
    {
        if (523 - transform.position.x < 0)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }
    void 选择技能()
    {
        if (!GetComponent<Base>().IsAttack && !ability&&!GetComponent<Base>().isstop)
        {
            // Integer Random.Range excludes the upper bound, so skill runs from 0 to 5. A roll of
            // 1 fires a tornado, 2 dashes in, 3 starts the sword attack, and 0, 4 or 5 walks, so
            // half of all rolls walk.
            int skill = Random.Range(0, 6);
            if (skill == 1)
            {
                发射龙卷();
            }
            else if (skill > 1 && skill < 3)
            {
                快速近身();
            }
            else if (skill == 3)
            {
                大招();
            }
            else
            {
                四处移动();
            }
        }
    }

    void 快速近身()
    {
        if (!ability&&!GetComponent<Base>().isstop)
        {
            ability = true;
            GetComponent<Base>().God = true;
            GetComponent<Base>().IsAttack = true;
            GetComponent<Animator>().Play("forward");
            Instantiate(DataBase.AllFx["冲刺"]).transform.position = MyTools.GetBetweenPointDistance(transform.position, DataBase.Player.transform.position + new Vector3(2 * 选择屏幕部分(), 0, 0), 0.5f);
            Sequence seq = DOTween.Sequence();
            
            seq.AppendCallback(()=>{
                DataBase.AudioCenter.PlaySound("瞬间移动");
            });
            // The landing point is 2 units from the player, on the side opposite that sign: a boss
            // right of x 523 ends up 2 units left of the player.
            seq.Append(transform.DOMove(DataBase.Player.transform.position - new Vector3(2 * 选择屏幕部分(), 0, 0),0.3f)).SetEase(Ease.OutQuad);
            seq.AppendCallback(()=> {
            // God is lowered for the 0.6-second interval that follows, which is the only window in
            // this move where hits land.
            GetComponent<Base>().God = false;
            });
            seq.AppendInterval(0.6f);
            seq.AppendCallback(()=> {
            GetComponent<Base>().God = true;
            });
            seq.AppendCallback(() => {
                if (GetComponent<Base>().abilitybreak)
                {
                    ability = false;
                    GetComponent<Base>().IsAttack = false;
                    GetComponent<Base>().abilitybreak = false;
                    seq.Kill(false);
                }
                else
                {
                    // On this path ability and God stay set; 上钩拳 hands them on to 大招, which clears
                    // them at its end.
                    上钩拳();
                }
            });
        }
    }
    void 上钩拳()
    {
        GetComponent<Animator>().Play("upattack");
        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(0.3f);
        seq.AppendCallback(()=> {
        // Damage is checked once, 0.3 seconds in, against a 2.5-unit radius.
        if (Vector3.Distance(DataBase.Player.transform.position, transform.position) < 2.5f)
        {
            DataBase.Player.GetComponent<Base>().GetAttack(10, gameObject);
        }
        });
        seq.AppendCallback(()=> {
            transform.DOMoveY(transform.position.y + 10, 1).SetEase(Ease.OutQuad);
        });
        seq.AppendInterval(1f);
        seq.AppendCallback(() => {
            GetComponent<Animator>().Play("wavesword");
        });
        seq.AppendCallback(() => {
            // ability and IsAttack must be cleared before this call, because 大招 refuses to start
            // while either is set.
            ability = false;
            GetComponent<Base>().IsAttack = false;
            大招();
        });
    }
    void 发射龙卷()
    {
        // The tornado fires only when the player is within 0.3 units vertically and more than 6
        // units away horizontally; otherwise the roll does nothing.
        if (Mathf.Abs(transform.position.y - DataBase.Player.transform.position.y) < 0.3f 
        && Mathf.Abs(transform.position.x - DataBase.Player.transform.position.x) > 6
        &&!ability&&!GetComponent<Base>().IsAttack&&!GetComponent<Base>().isstop)
        {
            ability = true;
            GetComponent<Base>().IsAttack = true;
            GameObject tor= Instantiate(DataBase.AllFx["龙卷风"]);
            tor.transform.position = transform.position+new Vector3(0,-2);
            tor.GetComponent<持续伤害>().Init(3, 1, Time.fixedDeltaTime, 2, "Player", GetComponent<Base>().Direction, 40);
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(1);
            seq.AppendCallback(() => {
                ability = false;
                GetComponent<Base>().IsAttack = false;
            });
        }
    }
    public void 闪避()
    {
        if (!ability&&!GetComponent<Base>().IsAttack)
        {
            ability = true;
            正在闪避 = true;
            GetComponent<Base>().God = true;
            // Clearing isstop ends the hit stun so the dodge can start at once.
            GetComponent<Base>().isstop = false;
            GetComponent<Base>().IsAttack = true;
            Sequence seq = DOTween.Sequence();
            // Integer Random.Range(6, 15) yields 6 to 14, so the boss lands that many units from
            // the player on the side given by 选择屏幕部分.
            seq.Append(transform.DOMove(DataBase.Player.transform.position+new Vector3(Random.Range(6,15)* 选择屏幕部分(),0,0), 0.5f)).SetEase(Ease.OutQuad);
            seq.AppendInterval(0.5f);
            seq.AppendCallback(()=> {
                ability = false;
                GetComponent<Base>().IsAttack = false;
                GetComponent<Base>().abilitybreak = false;
                GetComponent<Base>().God = false;
                正在闪避 = false;
            });
        }
    }
    
    void 大招()
    {
        if (!ability&&!GetComponent<Base>().IsAttack&&!GetComponent<Base>().isstop)
        {
            ability = true;
            GetComponent<Base>().IsAttack = true;
            GameObject sword= Instantiate(DataBase.AllFx["BossSword"]);
            sword.transform.position = transform.GetChild(1).position;
            Sequence seq = DOTween.Sequence();
            sword.GetComponent<Sword>().Attack();
            seq.AppendInterval(0.4f);
            // The whole sequence lasts 0.4 + 0.8 + 0.9 + 1 + 0.6 = 3.7 seconds before the boss can
            // act again.
            seq.Append(transform.DORotate(new Vector3(0, 0, -360), 0.8f, RotateMode.FastBeyond360).SetEase(Ease.OutCubic));
            seq.AppendInterval(0.9f);
            seq.AppendCallback(()=> {
                GetComponent<Animator>().Play("idle");
                transform.DOMoveY(DataBase.Player.transform.position.y,0.5f);
            });
            seq.Append(sword.transform.GetComponent<SpriteRenderer>().material.DOFloat(0, "_Fade", 1));
            seq.AppendInterval(0.6f);
            seq.AppendCallback(()=> {
                Destroy(sword);
                ability = false;
                GetComponent<Base>().IsAttack = false;
                GetComponent<Base>().God = false;
            });
        }
    }
    void 四处移动()
    {
        if (GetComponent<Base>().Sky || GetComponent<Base>().Seal||GetComponent<Base>().isstop)
        {
            return;
        }
        // Unity compares Vector3 values approximately, so this stops the boss once it is
        // practically on the point 10 units right of the player.
        if (transform.position == DataBase.Player.transform.position+new Vector3(10,0,0))
        {
            return;
        }
        Vector3 dir = (DataBase.Player.transform.position + new Vector3(10, 0, 0) - transform.position).normalized;
        // Called from FixedUpdate, where Time.deltaTime returns the fixed step, so the speed is
        // about 7 units per second.
        transform.Translate(dir * Time.deltaTime * 7);
    }
    void 调整面朝方向()
    {
        if (DataBase.Player.transform.position.x - transform.position.x < 0)
        {
            GetComponent<Base>().Direction = new Vector3(-1, 0, 0);
        }
        else
        {
            GetComponent<Base>().Direction = new Vector3(1, 0, 0);
        }
    }
    void FixedUpdate()
    {
       调整面朝方向();
        选择技能();
    }
    IEnumerator AttackCd()
    {
        yield return new WaitForSeconds(0.6f);
        GetComponent<Base>().IsAttack = false;
        GetComponent<Animator>().Play("idle");
    }
}
