/*
 * Moves the car through a fixed route of waypoints with DOTween, one leg at a time. It ends on one
 * of two final points, chosen by whether any of the spawner's roadmans has been destroyed, and
 * then destroys the car.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Car : MonoBehaviour
{
    public List<Transform> points;
    public carSpawn CarSpawn;

    public void Move()
    {
        StartCoroutine(BeginMove());
    }

    IEnumerator BeginMove()
    {
        // Indices up to 7 are read below, so a non-empty list needs at least eight points.
        if (points.Count > 0)
        {
            yield return transform.DOMove(points[0].position, 3f).WaitForCompletion();
            yield return transform.DOMove(points[1].position, 3f).WaitForCompletion();
            yield return transform.DOMove(points[2].position, 3f).WaitForCompletion();
            yield return transform.DOMove(points[3].position, 3f).WaitForCompletion();
            transform.localScale = new Vector3(0.5f, 0.5f,0.5f);
            yield return transform.DOMove(points[4].position, 2f).WaitForCompletion();
            DataBase.AudioCenter.PlaySound("1_sound_trucks_moving", transform.position);
            yield return transform.DOMove(points[6].position, 1).SetEase(Ease.Linear).WaitForCompletion();
            // Destroyed Unity objects compare equal to null, so one missing roadman sends the car
            // to point 5; otherwise it hits, spins and flies off to point 7.
            bool roadmangone = false;
            foreach (var a in CarSpawn.roadmans)
            {
                if (a == null)
                {
                    roadmangone = true;
                    break;
                }
            }
            Tween tween;
            if (roadmangone)
                tween = transform.DOMove(points[5].position, 2f);
            else
            {
                DataBase.DC.SpawnFx("attackfx4", transform.position, 1f);
                DataBase.AudioCenter.PlaySound("14_sound_HardPunch3.wav", transform.position);
                tween = transform.DOMove(points[7].position, 2f);
                transform.DORotate(new Vector3(0, 0, 1000), 2, RotateMode.FastBeyond360);
            }
            yield return tween.WaitForCompletion();

            Destroy(gameObject);
        }
    }
}
