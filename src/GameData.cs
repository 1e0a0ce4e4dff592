/*
 * Holds the inspector-filled tables of enemies, skills and tower stats. In Awake it indexes them
 * into static dictionaries keyed by enemy type, by skill id and name, and by tower type. The first
 * instance persists across scenes, and the static getters read those dictionaries, so they work
 * only after that Awake has run. GetTowerCost gives a tower's price for one level, while
 * GetRawTowerCost gives a running total that also includes the full cost of the tower each
 * advanced type is built from.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameData : MonoBehaviour
{
    [System.Serializable]
    public class GamePlayObject
    {
        public string name;
        public string img_name;
    }

    [System.Serializable]
    public class EnemyData : GamePlayObject
    {
        public EEnemyType type;
        public string prefab;
    }

    [System.Serializable]
    public class CSkill
    {
        public string name;
        public int id;
        public int cost;
        public bool bUnlocked;
        public GameObject label;
    }

    [System.Serializable]
    public class TowerStatData : GamePlayObject
    {
        public ETowerType type;
        public CTowerData data_base;
        public CTowerData data_upgraded;
        public CTowerData data_master;
    }

    static GameData _instance;

    public List<EnemyData> enemyData;
    public List<CSkill> skills;
    public List<TowerStatData> towerData;

    /// <summary>
    /// Static dictionaries outlive the instance, so a second GameData removes itself in Awake
    /// instead of filling them again.
    /// </summary>
    static Dictionary<EEnemyType, string> dict_Enemies = new Dictionary<EEnemyType, string>();
    static Dictionary<int, CSkill> skills_id = new Dictionary<int, CSkill>();
    static Dictionary<string, CSkill> skills_name = new Dictionary<string, CSkill>();
    public static Dictionary<ETowerType, TowerStatData> tower_stats = new Dictionary<ETowerType, TowerStatData>();

    public static GameData Instance()
    {
        if (_instance == null)
            _instance = GameObject.FindObjectOfType(typeof(GameData)) as GameData;

        return _instance;
    }

    public string GetEnemyPrefabName(EEnemyType type)
    {
        // An enemy type with no entry in enemyData gives null.
        if (dict_Enemies.ContainsKey(type))
        {
            return dict_Enemies[type];
        }
        else
            return null;
    }

    public static string GetEnemy(EEnemyType type)
    {
        return Instance().GetEnemyPrefabName(type);
    }

    void PopulateEnemyDict()
    {
        foreach (var item in enemyData)
        {
            // Add throws on a repeated key, so each enemy type, skill id, skill name and tower
            // type must appear only once in its list.
            dict_Enemies.Add(item.type, item.prefab);
        }
    }

    void PopulateSkillDicts()
    {
        foreach (var item in skills)
        {
            skills_id.Add(item.id, item);
            skills_name.Add(item.name, item);
        }
    }

    public static CSkill GetSkillByID(int id)
    {
        // An unknown id or name returns null instead of throwing.
        if (skills_id.ContainsKey(id))
            return skills_id[id];
        else
            return null;
    }

    public static CSkill GetSkillByName(string name)
    {
        if (skills_name.ContainsKey(name))
            return skills_name[name];
        else
            return null;
    }

    void PopulateTowerDict()
    {
        foreach (var item in towerData)
        {
            tower_stats.Add(item.type, item);
        }
    }

    public static int GetRawTowerCost(ETowerType type, int level)
    {
        // A tower type missing from towerData throws KeyNotFoundException, and the other tower
        // getters do the same.
        TowerStatData td = tower_stats[type];
        int retCost = 0;
        retCost += td.data_base.cost;
        // Costs add up: level 0 is the base cost only, level 1 adds the upgrade cost, and level 2
        // or more adds the master cost too. A negative level counts as base only.
        if (level > 0)
            retCost += td.data_upgraded.cost;
        if (level > 1)
            retCost += td.data_master.cost;

        // Each advanced type adds its source tower at full upgrade. With Hammer_Base costing 100,
        // 50 and 80 and Hammer_Big's base costing 200, GetRawTowerCost(Hammer_Big, 0) is 200 + 230
        // = 430.
        switch (type)
        {
            case ETowerType.Hammer_Big:
                retCost += GetRawTowerCost(ETowerType.Hammer_Base, 2);
                break;
            case ETowerType.Machinery_Flamer:
                retCost += GetRawTowerCost(ETowerType.Machinery_Forge, 2);
                break;
            case ETowerType.Mortar_Reapeter:
                retCost += GetRawTowerCost(ETowerType.Mortar_Base, 2);
                break;
            case ETowerType.Rifle_Sniper:
                retCost += GetRawTowerCost(ETowerType.Rifle_Bunker, 2);
                break;
            case ETowerType.Scout_Streamer:
                retCost += GetRawTowerCost(ETowerType.Scout_Axe, 2);
                break;
            default:
                break;
        }
        return retCost;
    }

    public static int GetTowerCost(ETowerType type, int level)
    {
        TowerStatData td = tower_stats[type];
        int retCost = 0;
        // A level outside 0–2 returns a cost of 0.
        switch (level)
        {
            case 0:
                retCost = td.data_base.cost;
                break;
            case 1:
                retCost = td.data_upgraded.cost;
                break;
            case 2:
                retCost = td.data_master.cost;
                break;
        }
        return retCost;
    }

    public static CTowerData GetTowerData(ETowerType type, int level)
    {
        TowerStatData td = tower_stats[type];
        switch (level)
        {
            case 0:
                return td.data_base;
            case 1:
                return td.data_upgraded;
            case 2:
                return td.data_master;
            // A level outside 0–2 falls back to the base data.
            default:
                return td.data_base;
        }
    }

    public static TowerStatData GetTowerFullData(ETowerType type)
    {
        return tower_stats[type];
    }

    void Awake()
    {
        if (_instance != null && _instance != this) { Destroy(gameObject); return; }
        DontDestroyOnLoad(gameObject);
        _instance = this;
        PopulateSkillDicts();
        PopulateEnemyDict();
        PopulateTowerDict();
    }
}
