/*
 * Fills a scroll list with one button per achievement and marks each one unlocked or locked from
 * the saved player data. The first time the panel is enabled it instantiates the buttons and loads
 * their sprites; later enables only re-evaluate the state of those existing icons. The achievement
 * table depends on the saved language, and unlocked status comes from comparing a saved counter
 * with a threshold chosen by achievement ID. Clicking a button opens a detail popup with the
 * condition text or "???".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class AchievementShow : MonoBehaviour {
    public Transform tfContent;//克隆对象的父对象
    public GameObject achievementPre;//成就克隆对象
    public GameObject defaultText;
    public Material mt_Gray;//变灰的材质

    public GameObject objAchievementHint;//点击格子后详情界面
    public Text txAchievementHint;

    /// <summary>
    /// While true, the next OnEnable rebuilds the whole list; the first build clears it.
    /// </summary>
    public bool blFirstIn=true;
    private void OnEnable()
    {
        if(blFirstIn)
        {
            blFirstIn = false;
            SetItemOnFirstTime();
        }
        else
        {
            Rejudge();
        }
    }

    private void Rejudge()//再次开启的成就界面的菜单状态由当前的PlayerPref决定
    {
        // Scrolls the content back to its starting position on every reopen.
        tfContent.localPosition = new Vector3(-384, 607, 0);

        // Only icons are updated here, through the imgIcon references SetItemOnFirstTime assigned
        // for the same table.
        LocalSelfJsonData m_Data = PlayerPrfsTools.PlayData;
        Dictionary<int, Achievement_Item> m_All_Achievement_Item_Datas;
        // Simplified Chinese uses Achievement_Item_Datas; every other language uses
        // Achievement_Item_Td_Datas.
        if (m_Data.language == Language.ch_sp.ToString())
            m_All_Achievement_Item_Datas = GameDataController.Achievement_Item_Datas;
        else
            m_All_Achievement_Item_Datas = GameDataController.Achievement_Item_Td_Datas;

        foreach (KeyValuePair<int, Achievement_Item> ktm_Achievement in m_All_Achievement_Item_Datas)
        {
            if (GetAchievementState(m_Data, ktm_Achievement.Value.ID))
            {
                ktm_Achievement.Value.imgIcon.sprite = ktm_Achievement.Value.HightlightSprite;
                ktm_Achievement.Value.imgIcon.material = null;
            }
            else
            {
                // Locked and unlocked entries show the same highlight sprite; only the gray
                // material tells them apart.
                ktm_Achievement.Value.imgIcon.sprite = ktm_Achievement.Value.HightlightSprite;
                ktm_Achievement.Value.imgIcon.material = mt_Gray;
            }
        }
    }

    public void SetItemOnFirstTime()//根据成就条件成就，更新状态
    {
        //清除克隆物体
        LocalSelfJsonData m_Data = PlayerPrfsTools.PlayData;

        // Destroy takes effect at the end of the frame, so the old children still exist while the
        // new ones are added.
        foreach (Transform child in tfContent)
        {
            Destroy(child.gameObject);
        }

        Dictionary<int, Achievement_Item> m_All_Achievement_Item_Datas;
        if (m_Data.language == Language.ch_sp.ToString())
            m_All_Achievement_Item_Datas = GameDataController.Achievement_Item_Datas;
        else
            m_All_Achievement_Item_Datas = GameDataController.Achievement_Item_Td_Datas;


        foreach (KeyValuePair<int, Achievement_Item> ktm_Achievement in m_All_Achievement_Item_Datas)
        {
            GameObject tempObj = Instantiate(achievementPre, tfContent);
            // The prefab's child 1 must be the icon Image and child 2 the name Text.
            ktm_Achievement.Value.imgIcon = tempObj.transform.GetChild(1).GetComponent<Image>();
            // Sprites are loaded from Resources by path; a path with no asset gives a null sprite.
            ktm_Achievement.Value.normalSprite = Resources.Load<Sprite>(ktm_Achievement.Value.strNormalSpritePath);

            ktm_Achievement.Value.HightlightSprite = Resources.Load<Sprite>(ktm_Achievement.Value.strHighlightSpritePath);

            if (GetAchievementState(m_Data, ktm_Achievement.Value.ID))
            {
                ktm_Achievement.Value.imgIcon.sprite = ktm_Achievement.Value.HightlightSprite;
                ktm_Achievement.Value.imgIcon.material = null;
            }
            else
            {
                ktm_Achievement.Value.imgIcon.sprite = ktm_Achievement.Value.HightlightSprite;
                ktm_Achievement.Value.imgIcon.material = mt_Gray;
            }

            tempObj.transform.GetChild(2).GetComponent<Text>().text = ktm_Achievement.Value.name;
            ktm_Achievement.Value.objBtn = tempObj;

            // The closure captures this local item, so each button opens its own achievement's
            // details.
            Achievement_Item temp = ktm_Achievement.Value;
            tempObj.GetComponent<Button>().onClick.AddListener(delegate ()//代码添加点击按钮后触发的事件
            {
                ShowDetail(temp);
            });

            tempObj.GetComponent<Button>().onClick.AddListener(GameSoundController._instance.PlayOnClickButtonSound);
        }
    }

    /// <summary>
    /// IDs 1001–1042 map to saved counters; most need at least 1, 1010 and 1011 need 2000, and 1012
    /// needs 100,000,000,000, which only the long overload can take. Any other ID counts as locked.
    /// </summary>
    public bool GetAchievementState(LocalSelfJsonData ls, int ID)
    {
        switch (ID)
        {
            case 1001: return CompareNum(ls.oneHundredMillion, 1);
            case 1002: return CompareNum(ls.entrepreneur, 1);
            case 1003: return CompareNum(ls.heartBoom, 1);
            case 1004: return CompareNum(ls.dontFearFailure, 1);
            case 1005: return CompareNum(ls.renowned, 1);
            case 1006: return CompareNum(ls.infamy, 1);
            case 1007: return CompareNum(ls.redWhirlwind, 1);
            case 1008: return CompareNum(ls.youngAndPromising, 1);
            case 1009: return CompareNum(ls.matureSlowly, 1);
            case 1010: return CompareNum(ls.obsessedGambling, 2000);
            case 1011: return CompareNum(ls.playboy, 2000);
            case 1012: return CompareNum(ls.famousFamily, 100000000000);
            case 1013: return CompareNum(ls.coalBoss, 1);
            case 1014: return CompareNum(ls.dieAlone, 1);
            case 1015: return CompareNum(ls.singleNoble, 1);
            case 1016: return CompareNum(ls.disloyal, 1);
            case 1017: return CompareNum(ls.starWithNothing, 1);
            case 1018: return CompareNum(ls.riskDanger, 1);
            case 1019: return CompareNum(ls.goodManage, 1);
            case 1020: return CompareNum(ls.ChinaChampion, 1);
            case 1021: return CompareNum(ls.PremierChampion, 1);
            case 1022: return CompareNum(ls.SerieAChampion, 1);
            case 1023: return CompareNum(ls.BundesligaChampion, 1);
            case 1024: return CompareNum(ls.FrenchChampion, 1);
            case 1025: return CompareNum(ls.LaLigaChampion, 1);
            case 1026: return CompareNum(ls.GetChildWhenOld, 1);
            case 1027: return CompareNum(ls.GoodStudentParents, 1);
            case 1028: return CompareNum(ls.SonAndDaughter, 1);
            case 1029: return CompareNum(ls.PoorFamilyBestChild, 1);
            case 1030: return CompareNum(ls.GodFavoredOne, 1);
            case 1031: return CompareNum(ls.TimesFigures, 1);
            case 1032: return CompareNum(ls.BoxofficeChampion, 1);
            case 1033: return CompareNum(ls.Artist, 1);
            case 1034: return CompareNum(ls.Kingofrottentablets, 1);
            case 1035: return CompareNum(ls.Huangjin, 1);
            case 1036: return CompareNum(ls.Bojin, 1);
            case 1037: return CompareNum(ls.Zuanshi, 1);

            case 1038: return CompareNum(ls.Xingyao, 1);
            case 1039: return CompareNum(ls.Wangzhe, 1);

            case 1040: return CompareNum(ls.OnHookBeatSaudi, 1);
            case 1041: return CompareNum(ls.OnHookBeatFrance, 1);
            case 1042: return CompareNum(ls.OnHookBeatAmerica, 1);


            default:
                return false;
        }
    }
    /// <summary>
    /// True when a has reached b; the long overload handles thresholds beyond int range.
    /// </summary>
    private bool CompareNum(int a, int b)
    {
        if (a >= b)
        {
            return true;
        }
        else
            return false;
    }
    private bool CompareNum(long a, long b)
    {
        if (a >= b)
        {
            return true;
        }
        else
            return false;
    }

    private void ShowDetail(Achievement_Item item)
    {
        if (item.blShowCondition)
        {
            // Full-width commas in the condition text become ASCII commas before display; hidden
            // conditions show "???".
            txAchievementHint.text = item.condition.Replace('，', ',');
        }
        else
        {
            txAchievementHint.text = "???";
        }
        objAchievementHint.SetActive(true);
    }
}
