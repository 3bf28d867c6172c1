/*
 * Scene-wide registry and query service. Awake stores this instance in DataBase.DC, indexes the
 * allFx prefabs by name into AllFx and starts a seconds counter. Other scripts reach it through
 * DataBase.DC, so calls such as SpawnFx must come after Awake. Distance queries scan allEnemy or
 * canInteractive and drop any object whose name contains an excluded string. SpawnFx instantiates
 * effects with a random scale and a timed destroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DataCenter : MonoBehaviour
{
    public List<Sprite> AllHat=new List<Sprite>();
    public List<Sprite> AllCloth=new List<Sprite>();
    /// <summary>
    /// Returns a two-item list, cloth first and hat second. Each list must be non-empty:
    /// Random.Range(0,0) yields 0, and indexing an empty list throws.
    /// </summary>
    public List<Sprite> GetClothAndHat()
    {
        List<Sprite> clothandhat=new List<Sprite>();
        clothandhat.Add(AllCloth[Random.Range(0,AllCloth.Count)]);
        clothandhat.Add(AllHat[Random.Range(0,AllHat.Count)]);
        return clothandhat;
    }
    public List<GameObject> allEnemy=new List<GameObject>();
    public List<GameObject> canInteractive=new List<GameObject>();
    public List<GameObject> allFx=new List<GameObject>();
    public Dictionary<string,GameObject> AllFx=new Dictionary<string,GameObject>();
    /// <summary>
    /// Whole seconds since Awake, advanced by 计时.
    /// </summary>
    public int Gametime;
    public int flymotor=2;
    public List<GameObject> Players;

    /// <summary>
    /// Walks allEnemy within distance, replacing the pick with any closer one whose name contains
    /// no excluded string; returns null when there is none.
    /// </summary>
    public GameObject GetNearestEnemy(Vector3 center,float distance,List<string> excludename)
    {
        GameObject go=null;
        foreach(GameObject g in allEnemy)
        {
            // The distance limit is inclusive, and on equal distance the earlier entry stays. An
            // excluded enemy that is closer is skipped without displacing the current pick.
            if(Vector3.Distance(g.transform.position,center)<=distance&&(go==null||Vector3.Distance(g.transform.position,center)<Vector3.Distance(center,go.transform.position)))
            {
                 if(excludename!=null)
                 {
                     bool included=true;
                     foreach(string n in excludename)
                     {
                         if(g.name.Contains(n))
                         {
                             included=false;
                             break;
                         }
                     }
                     if(included)
                     {
                         go=g;
                     }
                 }
                else if(excludename==null)
                {
                     go=g;
                }
            }
        }
        return go;
    }
    /// <summary>
    /// Returns every match in list order, unsorted, not just the nearest. Every enemy must carry a
    /// Base.
    /// </summary>
    public List<GameObject> GetNearestEnemies(Vector3 center,float distance,List<string> excludename=null)
    {
                List<GameObject> go=new List<GameObject>();
        foreach(GameObject g in allEnemy)
        {
                if(Mathf.Abs(g.transform.position.x-center.x)<=distance)
                {
                      // && binds tighter than ||. A grounded enemy needs a y gap of at most 1. An
                      // airborne enemy needs a y gap within distance, and center.y must be within
                      // 1 of its Ground_y. With distance 4.5, a grounded enemy 3 away in x and 0.8
                      // in y qualifies, and so does an airborne one 3 units up whose ground is
                      // level with center.
                      if(!g.GetComponent<Base>().Sky&&Mathf.Abs(g.transform.position.y-center.y)<=1f||g.GetComponent<Base>().Sky&&Mathf.Abs(g.transform.position.y-center.y)<=distance&&Mathf.Abs(center.y-g.GetComponent<Base>().Ground_y)<1f)
                      {
                           if(excludename!=null)
                                {
                                    bool included=true;
                                    foreach(string n in excludename)
                                    {
                                        if(g.name.Contains(n))
                                        {
                                            included=false;
                                            break;
                                        }
                                    }
                                    if(included)
                                    {
                                        go.Add(g);
                                    }
                                }
                                else if(excludename==null)
                                {
                                    go.Add(g);
                                }
                      }
                }
        }
                return go;
    }
      /// <summary>
      /// Uses the full 3D distance, so z differences count as well.
      /// </summary>
      public List<GameObject> GetNearestEnemiesRange(Vector3 center,float distance,List<string> excludename=null)
    {
                List<GameObject> go=new List<GameObject>();
        foreach(GameObject g in allEnemy)
        {
                if(Vector3.Distance(g.transform.position,center)<=distance)
                {
                      
                           if(excludename!=null)
                                {
                                    bool included=true;
                                    foreach(string n in excludename)
                                    {
                                        if(g.name.Contains(n))
                                        {
                                            included=false;
                                            break;
                                        }
                                    }
                                    if(included)
                                    {
                                        go.Add(g);
                                    }
                                }
                                else if(excludename==null)
                                {
                                    go.Add(g);
                                }
                      
                }
        }
                return go;
    }
    /// <summary>
    /// Nearest non-excluded interactive object, or null when none qualifies.
    /// </summary>
    public GameObject GetNearestInteractive(Vector3 center,float distance,List<string> excludename=null)
    {
        GameObject go=null;
        foreach(GameObject g in canInteractive)
        {
            // Only candidates strictly inside distance can become the pick.
            if(Vector3.Distance(g.transform.position,center)<distance)
            {
                if(go==null||Vector3.Distance(g.transform.position,center)<Vector3.Distance(center,go.transform.position))
            {
                if(excludename!=null)
                 {
                     bool included=true;
                     foreach(string n in excludename)
                     {
                         if(g.name.Contains(n))
                         {
                             included=false;
                             break;
                         }
                     }
                     if(included)
                     {
                         go=g;
                     }
                 }
                else if(excludename==null)
                {
                     go=g;
                }
            }
            }
        }
        return go;
    }
    /// <summary>
    /// All interactive objects within an inclusive distance, unsorted. A null excludename applies
    /// no filter.
    /// </summary>
    public List<GameObject> GetNearestInteractivies(Vector3 center,float distance,List<string> excludename)
    {
        List<GameObject> go=new List<GameObject>();
        foreach(GameObject g in canInteractive)
        {
            if(Vector3.Distance(g.transform.position,center)<=distance)
            {
                if(excludename!=null)
                 {
                     bool included=true;
                     foreach(string n in excludename)
                     {
                         if(g.name.Contains(n))
                         {
                             included=false;
                             break;
                         }
                     }
                     if(included)
                     {
                         go.Add(g);
                     }
                 }
                else if(excludename==null)
                {
                     go.Add(g);
                }
            }
        }
        return go;
    }
    private void Awake() 
    {
        DataBase.DC=GetComponent<DataCenter>();
        foreach(GameObject fx in allFx)
        {
             // Dictionary.Add throws if two prefabs share a name.
             AllFx.Add(fx.name,fx);
        }
        StartCoroutine(计时());
    }
    IEnumerator 计时()
    {
        while(true)
        {
            Gametime++;
            yield return new WaitForSeconds(1);
        }
    }
    public GameObject SpawnFx(string Fxname,Vector3 pos,float SurviveTime)
    {
        // An unknown name throws KeyNotFoundException.
        return SpawnFx(AllFx[Fxname],pos,SurviveTime);
    }
    public GameObject SpawnFx(GameObject Fx,Vector3 pos,float SurviveTime)
    {
        GameObject fx=Instantiate(Fx);
        // One offset is added to all three axes, so a scale of 1 with n = -0.3 becomes 0.7.
        float n=Random.Range(-0.5f,0.5f);
        fx.transform.localScale+=new Vector3(n,n,n);
        fx.transform.position=pos;
        Destroy(fx,SurviveTime);
        return fx;
    }
    public AudioCenter audiocenter;
    public Slider PlayerHealthBar;
    public Slider NormalBar;
    public MapCenter MapCenter;
    public Player player;
}
