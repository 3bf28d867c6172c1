/*
 * Static access point to shared game state: each property reads or writes a field on DC. The
 * sliders, audio center, player and map center are found with GameObject.Find by a fixed object
 * name whenever the cached field is null. The enemy, interactive and effect collections pass
 * straight through, and four plain static flags track game start, player death and the boss fight.
 * DC must be assigned before any property is used, since every accessor dereferences it.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
public static class DataBase
{
    public static DataCenter DC;
    /// <summary>
    /// 主角血条UI
    /// </summary>
    public static float PlayerHealthBar
    {
        get
        {
            // Unity's null check is also true for destroyed objects, so a destroyed slider is
            // looked up again. If no object has the name, Find returns null and the GetComponent
            // call throws.
            if(DC.PlayerHealthBar == null)
            {
                DC.PlayerHealthBar = GameObject.Find("HealthBar").GetComponent<Slider>();
            }
            return DC.PlayerHealthBar.value;
        }
        set
        {
            if (DC.PlayerHealthBar == null)
            {
                DC.PlayerHealthBar = GameObject.Find("HealthBar").GetComponent<Slider>();
            }
            // Slider clamps the written value to its own minimum and maximum.
            DC.PlayerHealthBar.value = value;
        }
    }
    public static float NormalBar
    {
        get
        {
            if (DC.NormalBar == null)
            {
                DC.NormalBar = GameObject.Find("NormalBar").GetComponent<Slider>();
            }
            return DC.NormalBar.value;
        }
        set
        {
            if (DC.NormalBar == null)
            {
                DC.NormalBar = GameObject.Find("NormalBar").GetComponent<Slider>();
            }
            DC.NormalBar.value = value;
        }
    }

    /// <summary>
    /// 音效中心
    /// </summary>
    public static AudioCenter AudioCenter
    {
        get
        {
            if (DC.audiocenter == null)
            {
                DC.audiocenter = GameObject.Find("AudioCenter").GetComponent<AudioCenter>();
            }
            return DC.audiocenter;
        }
        set
        {
            // Stores the value without a lookup; assigning null makes the next get search by name
            // again.
            DC.audiocenter = value;
        }
    }
    /// <summary>
    /// 主角
    /// </summary>
    public static Player Player 
    {
        get
        {
            if (DC.player == null)
            {
                DC.player = GameObject.Find("Player").GetComponent<Player>();
            }
            return DC.player; 
        }
        set
        {
            DC.player  = value;
        }
    }

    /// <summary>
    /// 地图控制器
    /// </summary>
    public static MapCenter MapCenter 
    {
        get
        {
            if (DC.MapCenter == null)
            {
                DC.MapCenter = GameObject.Find("MapCenter").GetComponent<MapCenter>();
            }
            return DC.MapCenter;
        }
        set
        {
            DC.MapCenter = value;
        }
    }

    /// <summary>
    /// 所有可交互物品
    /// </summary>
    public static List<GameObject> CanInteractive {
        get
        {
            // No lookup here: whatever list DC holds is returned as is.
            return DC.canInteractive;
        }
        set
        {
            DC.canInteractive = value;
        }
    }
    public static List<GameObject> AllEnemy { 
        get
        {
            return DC.allEnemy;
        }
        set
        {
            DC.allEnemy = value;
        }
        }

    /// <summary>
    /// 所有特效预制体
    /// </summary>
    public static Dictionary<string,GameObject> AllFx{ 
        get
        {
            return DC.AllFx;
        }
        set
        {
            DC.AllFx = value;
        }
    }
    /// <summary>
    /// 是否开始游戏
    /// </summary>
    public static bool GameBegin;
    /// <summary>
    /// 主角是否死亡
    /// </summary>
    public static bool Playerdie;
    /// <summary>
    /// 是否开始boss战
    /// </summary>
    public static bool boss;
    /// <summary>
    /// boss是否死亡
    /// </summary>
    public static bool bossdie;
}
