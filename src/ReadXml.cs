/*
 * Loads configuration from XML text assets under Resources when ReadXml wakes: one player file,
 * five weapon files and three skill files. Fixed values come from each root element's attributes.
 * Each level child adds one entry to every per-level list, so a list index is that level's
 * position in document order. Results go to static lists, each cleared before refilling, and self
 * points to the most recently woken instance.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

public class PlayerConfigue
{
    public int MaxAngle;//最大角度
    public int AngleAddWithCombo;//一次消灭多个增加角度

    /// <summary>
    /// One value per level element, in document order.
    /// </summary>
    public List<int> Hp=new List<int>();
    public List<int> Damage = new List<int>();
    /// <summary>
    /// Declared float but read with int.Parse, so the XML value must be a whole number.
    /// </summary>
    public float MinDistanceOfTank = new float();//坦克最小距离
}

public class WeaponConfigue
{
    public int weaponI;
    public string name;
    public List<int> Damage = new List<int>();
    public List<float> AttackSpeed = new List<float>();
}

public class PlayerSkillConfigue
{
    public int costAngle;
    public float skillCD;
    public int playerSkillType;
    public List<int> Damage = new List<int>();
    public List<float> StunTm = new List<float>();
    public List<int> ShieldTm = new List<int>();
    public List<int> ShieldReceiveDamage = new List<int>();
}

public class ReadXml : MonoBehaviour
{
    public static ReadXml self;
    public static List<PlayerConfigue> All_Player_Datas = new List<PlayerConfigue>();
    public static List<WeaponConfigue> All_Weapon_Datas = new List<WeaponConfigue>();
    public static List<PlayerSkillConfigue> All_PlayerSkill_Datas = new List<PlayerSkillConfigue>();
    void Awake()
    {
        self = this;
        loadXML();
    }

    void loadXML()
    {
        XmlDocument xmlDoc = new XmlDocument();
        // No resolver, so loading fetches no external DTDs or entities.
        xmlDoc.XmlResolver = null;
        All_Player_Datas.Clear();
        // A missing asset leaves xmlFile null, and the next line throws.
        TextAsset xmlFile = Resources.Load("AllDatas/RoleDatas/role_1") as TextAsset;
        xmlDoc.LoadXml(xmlFile.text);
        XmlElement root = xmlDoc.DocumentElement;
        XmlNodeList childNodeList = root.SelectNodes("level");
        // A single player record is built, so All_Player_Datas ends with one entry.
        PlayerConfigue tempPC = new PlayerConfigue();
        // Attributes use int.Parse with the current culture and float.Parse with the invariant culture; a non-numeric value
        // throws and stops the load.
        tempPC.MaxAngle = int.Parse(root.GetAttribute("MaxAngle"));
        tempPC.AngleAddWithCombo = int.Parse(root.GetAttribute("AngleAddWithCombo"));
        tempPC.MinDistanceOfTank = int.Parse(root.GetAttribute("MinDistanceOfTank"));
        foreach (XmlElement childElement in childNodeList)
        {
            tempPC.Hp.Add(int.Parse(childElement.GetAttribute("Hp")));
            tempPC.Damage.Add(int.Parse(childElement.GetAttribute("Damage")));
        }
        All_Player_Datas.Add(tempPC);

        All_Weapon_Datas.Clear();
        // Files Weapon_1 to Weapon_5 fill list indexes 0 to 4; weaponI comes from the id attribute
        // and need not equal the index.
        for (int i = 1; i <= 5; i++)
        {
            xmlFile = Resources.Load("AllDatas/WeaponDatas/Weapon_" + i) as TextAsset;
            xmlDoc.LoadXml(xmlFile.text);
            root = xmlDoc.DocumentElement;
            WeaponConfigue tempWC = new WeaponConfigue();
            tempWC.weaponI = int.Parse(root.GetAttribute("id"));
            tempWC.name = root.GetAttribute("name");
            childNodeList = root.SelectNodes("level");
            foreach (XmlElement childElement in childNodeList)
            {
                tempWC.Damage.Add(int.Parse(childElement.GetAttribute("hurt")));
                // The invariant culture makes a value like 0.5 parse the same under any system
                // locale.
                tempWC.AttackSpeed.Add(float.Parse(childElement.GetAttribute("attack_speed"), CultureInfo.InvariantCulture));
            }
            All_Weapon_Datas.Add(tempWC);
        }

        All_PlayerSkill_Datas.Clear();
        // Files Skill_1 to Skill_3 fill indexes 0 to 2.
        for (int i = 1; i <= 3; i++)
        {
            xmlFile = Resources.Load("AllDatas/SkillDatas/Skill_" + i) as TextAsset;
            xmlDoc.LoadXml(xmlFile.text);
            root = xmlDoc.DocumentElement;
            PlayerSkillConfigue tempSC = new PlayerSkillConfigue();
            tempSC.costAngle = int.Parse(root.GetAttribute("costAngle"));
            tempSC.skillCD = float.Parse(root.GetAttribute("skillCD"), CultureInfo.InvariantCulture);
            tempSC.playerSkillType = int.Parse(root.GetAttribute("SkillType"));
            childNodeList = root.SelectNodes("level");
            foreach (XmlElement childElement in childNodeList)
            {
                tempSC.Damage.Add(int.Parse(childElement.GetAttribute("Damage")));
                // Stored as float but parsed as int, so StunTm must be written as a whole number.
                tempSC.StunTm.Add((float)int.Parse(childElement.GetAttribute("StunTm")));
                tempSC.ShieldTm.Add(int.Parse(childElement.GetAttribute("ShieldTm")));
                tempSC.ShieldReceiveDamage.Add(int.Parse(childElement.GetAttribute("ShieldReceiveDamage")));
            }
            All_PlayerSkill_Datas.Add(tempSC);
        }
    }
}
