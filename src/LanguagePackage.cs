/*
 * Holds the language dictionary, several string fields that start empty, and name-fragment lists
 * in simplified and traditional script. InitName points the active lists name_01, name_02,
 * name_petroleum_01 and name_petroleum_02 at one script's set.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanguagePackage : MonoBehaviour
{



    /// <summary>
    /// Starts empty; TextReplaceLanguage looks up each Text's GameObject name here, so keys must
    /// equal those names.
    /// </summary>
    public static Dictionary<string, string> language = new Dictionary<string, string>();


	/// <summary>
	/// 姓
	/// </summary>
	public static string[] name_01 ;
	
	/// <summary>
	/// Traditional-script counterpart of name_01_Sim, entry by entry in the same order; InitName
	/// copies the array reference, not the elements, into name_01.
	/// </summary>
	public static string[] name_01_Tr =
	{
		"甯",
		"恒",
		"欒",
		"楊",
		"宿",
		"興隆",
		"興旺",
		"高亭",
		"舜口",
		"大埠",
		"大方",
		"陶宿",
		"石",
		"唐",
		"許",
		"柴",
		"甘新",
		"良翟",
		"黑",
		"鄂",
		"窪",
		"運陵",
		"橫道",
		"義",
		"裡陽",
		"白",
		"康園",
		"十二",
		"馬鞍",
		"寧",
		"常",
		"晉",
		"官蘭",
		"辛寶",
		"黃葦",
		"新汾",
		"審旗",
		"盤井",
		"鑫",
		"富達"
	};
	
	/// <summary>
	/// 姓 简体
	/// </summary>
	public static string[] name_01_Sim =
	{
		"宁",
		"恒",
		"栾",
		"杨",
		"宿",
		"兴隆",
		"兴旺",
		"高亭",
		"舜口",
		"大埠",
		"大方",
		"陶宿",
		"石",
		"唐",
		"许",
		"柴",
		"甘新",
		"良翟",
		"黑",
		"鄂",
		"洼",
		"运陵",
		"横道",
		"义",
		"里阳",
		"白",
		"康园",
		"十二",
		"马鞍",
		"宁",
		"常",
		"晋",
		"官兰",
		"辛宝",
		"黄苇",
		"新汾",
		"审旗",
		"盘井",
		"鑫",
		"富达"
	};
	

	/// <summary>
	/// Null until InitName runs with one of the two Chinese language types.
	/// </summary>
	public static string[] name_02 ;

	/// <summary>
	/// Traditional-script counterpart of name_02_Sim, used through name_02.
	/// </summary>
	public static string[] name_02_Tr =
	{
		"屯",
		"灘",
		"州",
		"村",
		"廠",
		"東",
		"南",
		"西",
		"北",
		"江",
		"莊",
		"寺",
		"亭",
		"河",
		"湖",
		"鎮",
		"坊",
		"園",
		"橋",
		"山",
		"凹",
		"溝",
		"坪",
		"台",
		"區",
		"峪",
		"灣",
		"窯",
		"洞",
		"崖",
		"崗",
		"塔",
		"渠",
		"廟",
		"所",
		"壩",
		"嶺",
		"城",
		"街",
		"鄉",
		"寨"
	};
	
	/// <summary>
	/// 简体
	/// </summary>
	public static string[] name_02_Sim =
	{
		"屯",
		"滩",
		"州",
		"村",
		"厂",
		"东",
		"南",
		"西",
		"北",
		"江",
		"庄",
		"寺",
		"亭",
		"河",
		"湖",
		"镇",
		"坊",
		"园",
		"桥",
		"山",
		"凹",
		"沟",
		"坪",
		"台",
		"区",
		"峪",
		"湾",
		"窑",
		"洞",
		"崖",
		"岗",
		"塔",
		"渠",
		"庙",
		"所",
		"坝",
		"岭",
		"城",
		"街",
		"乡",
		"寨"
	};
	
	/// <summary>
	/// 石油市名
	/// </summary>
	public static string[] name_petroleum_01;
	
	/// <summary>
	/// Like name_petroleum_01, this is set only by InitName.
	/// </summary>
	public static string[] name_petroleum_02;

	public static string[] name_petroleum_01_Sim =
	{
		"莫洛",
		"乌",
		"扎库",
		"什",
		"布",
		"博利",
		"鲁迈",
		"加瓦",
		"塔鲁",
		"特拉",
		"瓦特",
		"韦",
		"皮斯",
		"拉克",
		"格罗",
		"巴",
		"莱弗",
		"福多",
		"卡布",
		"库帕"
	};
	/// <summary>
	/// Holds 18 entries against the first petroleum list's 20, with one fragment listed twice, so
	/// each list must be indexed by its own Length.
	/// </summary>
	public static string[] name_petroleum_02_Sim =
	{
		"特",
		"德",
		"姆",
		"金",
		"尔",
		"亚",
		"拉",
		"尔",
		"兰",
		"顿",
		"格",
		"本",
		"茨",
		"维",
		"谷",
		"林",
		"恩",
		"依"
	};

	/// <summary>
	/// Traditional-script counterparts of the two petroleum lists above.
	/// </summary>
	public static string[] name_petroleum_01_Tr =
	{
		"莫洛",
		"烏",
		"紮庫",
		"什",
		"布",
		"博利",
		"魯邁",
		"加瓦",
		"塔魯",
		"特拉",
		"瓦特",
		"韋",
		"皮斯",
		"拉克",
		"格羅",
		"巴",
		"萊弗",
		"福多",
		"卡布",
		"庫帕"
	};
	public static string[] name_petroleum_02_Tr =
	{
		"特",
		"德",
		"姆",
		"金",
		"爾",
		"亞",
		"拉",
		"爾",
		"蘭",
		"頓",
		"格",
		"本",
		"茨",
		"維",
		"谷",
		"林",
		"恩",
		"依"
	};

    /// <summary>
    /// These strings start empty and are not assigned anywhere in this class.
    /// </summary>
    public static string BBC_strContent_Android = string.Empty;
    public static string BBC_strContent_IOS = string.Empty;

    public static string introduce_text = string.Empty;





    public static string strExplain = string.Empty;

    public static string ChildExplain = string.Empty;

    public static string HeirloomExplain = string.Empty;

    public static string QualifyingExplain = string.Empty;

    public static string OnHookExplain = string.Empty;

    /// <summary>
    /// 初始化人名库
    /// </summary>
    /// <param name="languageType"></param>
    public static void InitName(LanguageType languageType)
	{

		// Any other language type leaves the four active lists as they were, which is null if
		// InitName never ran with a Chinese type.
		if (languageType ==LanguageType.ChineseSimplified)
		{
			name_01 = name_01_Sim;
			name_02 = name_02_Sim;
			name_petroleum_01 = name_petroleum_01_Sim;
			name_petroleum_02 = name_petroleum_02_Sim;
		}
		else if (languageType ==LanguageType.ChineseTraditional )
		{
			name_01 = name_01_Tr;
			name_02 = name_02_Tr;
			name_petroleum_01 = name_petroleum_01_Tr;
			name_petroleum_02 = name_petroleum_02_Tr;
		}
	}
}
