/*
 * Runs the attack that 篮球 triggers on the character it picks. The character spawns a burst effect
 * where it stands, teleports to the ball, and drives both itself and the ball 7 units down. It
 * then fires a slam effect and releases the ball's cooldown and its own stop flag.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class basktballer : MonoBehaviour
{
    public void Attack(GameObject bask)
    {
        StartCoroutine(beginattack(bask));
    }
    IEnumerator beginattack(GameObject bask)
    {
        // The ball's position is read before anything moves; the teleport and both downward moves
        // are based on it.
        Vector3 pos = bask.transform.position;
        DataBase.AudioCenter.PlaySound("释放魔法火焰术2");
        var fx = DataBase.DC.SpawnFx("八卦", transform.position, 1);
        fx.GetComponent<波>().shooter = this.gameObject;
        fx.GetComponent<波>().Boom();
        transform.position = pos;
        DataBase.AudioCenter.PlaySound("传送");
        DataBase.DC.SpawnFx("传送", transform.position, 1).GetComponent<传送>().翻转 = true;
        bask.transform.DOMove(pos + new Vector3(0, -7), 0.2f);
        var tween = transform.DOMove(pos + new Vector3(0, -7, DataBase.Player.transform.position.z), 0.1f);
        yield return tween.WaitForCompletion();
        DataBase.AudioCenter.PlaySound("爆炸碎石");
        GameObject fx3 = Instantiate(DataBase.AllFx["砸击"]);
        yield return new WaitForSeconds(0.05f);
        fx3.transform.position = transform.position + new Vector3(0, -1, 0.7f);
        fx3.GetComponent<波>().shooter = this.gameObject;
        fx3.GetComponent<波>().Boom();
        yield return new WaitForSeconds(0.5f);
        // Both flags were set by 篮球 before Attack; clearing them lets the ball find a new owner
        // and this character act again.
        bask.GetComponent<篮球>().iscd = false;
        GetComponent<Base>().isstop = false;
    }
}
