/*
 * Casts two effects. Fir spawns a 火拳 that carries this object's facing direction and owner, plus a
 * 黄环 ring parented just below it. Imprison spawns a 封印 at the player's position, owned by self.
 */
using UnityEngine;
using DG.Tweening;
public class Skill : MonoBehaviour
{
    public void Fir()
    {
        DataBase.AudioCenter.PlaySound("喷火音效");
        GameObject g=DataBase.DC.SpawnFx("火拳", transform.position,1);
        g.GetComponent<火拳>().Direction = GetComponent<Base>().Direction;
        g.GetComponent<火拳>().self = gameObject;
        GameObject s = DataBase.DC.SpawnFx("黄环", transform.position, 1);
        // Parenting the ring makes it follow the caster; the local offset is applied after
        // parenting.
        s.transform.parent = transform;
        s.transform.localPosition = new Vector3(0, -0.95f,0.001f);
    }

    //封印技能
    public void Imprison(Vector3 aim,GameObject self)
    {
        GameObject g = Instantiate(DataBase.AllFx["封印"]);
        g.GetComponent<封印>().self = self;
        DataBase.AudioCenter.PlaySound("释放魔法火焰术2");
        g.transform.position = DataBase.Player.transform.position;
    }
}
