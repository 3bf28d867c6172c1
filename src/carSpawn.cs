/*
 * Runs an endless coroutine that spawns cars while DataBase.GameBegin is set and the player's x is
 * below 187. Each car is placed at the first child's position, given a random sprite and a
 * waypoint path, and set moving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class carSpawn : MonoBehaviour
{
    public List<Sprite> Carspng;
    public GameObject car;
    public Transform point1;
    public Transform point2;
    public Transform point3;
    public Transform point4;

    void Start()
    {
        StartCoroutine(出现车());
    }

    public List<GameObject> roadmans;

    IEnumerator 出现车()
    {
        while (true)
        {
            if (DataBase.GameBegin && DataBase.Player.transform.position.x < 187)
            {
                GameObject temp = Instantiate(car, transform);
                temp.transform.localScale = new Vector3(0.15705055f,0.15705055f,0.15705055f);
                temp.GetComponent<SpriteRenderer>().sprite =
                    Carspng[UnityEngine.Random.Range(0, Carspng.Count)];
                temp.transform.position = transform.GetChild(0).transform.position;

                // The path is this object's first four children followed by point1 to point4,
                // giving eight waypoints, so at least four children are required.
                for (int i = 0; i < 4; i++)
                {
                    temp.GetComponent<Car>().points.Add(transform.GetChild(i));
                }
                temp.GetComponent<Car>().points.Add(point1);
                temp.GetComponent<Car>().points.Add(point2);
                temp.GetComponent<Car>().points.Add(point3);
                temp.GetComponent<Car>().points.Add(point4);
                temp.GetComponent<Car>().Move();

                temp.GetComponent<Car>().CarSpawn = this;

            }

            // Integer Range excludes the upper bound, so the wait is a whole number of seconds
            // from 1 to 7, even when nothing spawned.
            yield return new WaitForSeconds(UnityEngine.Random.Range(1, 8));
        }
    }
}
