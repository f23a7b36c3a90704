/*
 * Diamond tab of the store. On first enable it builds one StoreGoodsDiamond entry per record in
 * GameDataController.StoreGoodsDiamond_Data, and it serves entry icons by sprite name. It also
 * credits diamonds after payment. An entry click records its offer through SetCurDiamondData
 * before payment starts. BuyDiamond later adds fixedValue plus exValue to the saved diamond count,
 * saves, refreshes the display and shows a hint with the amount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoreDiamond : MonoBehaviour
{
    #region 公共
    public GameObject objHintForBuyDiamond;
    public Text txDiamondCount;
    /// <summary>
    /// 钻石购买萌版按钮
    /// </summary>
    public List<Sprite> listIcon = new List<Sprite>();
    /// <summary>
    /// Filled from listIcon on the first GetIcon call, keyed by sprite name.
    /// </summary>
    public  Dictionary<string, Sprite> dicIcon = new Dictionary<string, Sprite>();
    #endregion


    private bool tag_init;
    private bool tag_initDicIcon;

    #region 钻石
    /// <summary>
    /// 钻石各个商品的父容器
    /// </summary>
    public Transform tfContent;
    /// <summary>
    /// 钻石商品预制体
    /// </summary>
    public GameObject objDiamondPre;
    /// <summary>
    /// 当前用户点击的钻石数据
    /// </summary>
    private StoreGoodsDiamondData curDiamondData;
    #endregion

    private void OnEnable()
    {
        if (!tag_init)
        {
            tag_init = true;
            Init();
        }
    }

    //加载购买钻石
    private void Init()
    {
        // Removes any children already in the content container before adding the entries.
        foreach (Transform item in tfContent)
        {
            GameObject.Destroy(item.gameObject);
        }
        //  购买钻石
		foreach (StoreGoodsDiamondData data in GameDataController.StoreGoodsDiamond_Data)
        {
            GameObject obj = GameObject.Instantiate(objDiamondPre,tfContent);
            StoreGoodsDiamond script = obj.GetComponent<StoreGoodsDiamond>();
            script.SetMsg(data);
        }
    }

	public Sprite GetIcon(string p_iconName) 
	{
		// The dictionary is built on demand, because entries call GetIcon from SetMsg while Init
		// is still running.
		if(!tag_initDicIcon) 
		{
			InitDicIcon();
		}
		Sprite result = null;
		try
		{
			// A missing name throws KeyNotFoundException, which is logged, and a null sprite is
			// returned.
			result = dicIcon[p_iconName];
		}
		catch (System.Exception)
		{
			Debug.Log("没有名称为"+p_iconName+"的钻石图片");
		}
		return result;
	}

    //初始化图标
    private void InitDicIcon() 
	{
		tag_initDicIcon = true;
		foreach (Sprite sp in listIcon)
		{
			// Two sprites with the same name make Add throw and stop loading the rest. The flag is
			// already set, so the build is not retried.
			dicIcon.Add(sp.name,sp);
		}
	}
    //成功购买钻石，添加钻石，保存玩家数据
    public void BuyDiamond()
    {
		// Relies on SetCurDiamondData having run for the purchased offer. For example, fixedValue
		// 60 and exValue 6 credit 66 diamonds.
		int getDiamondCount = curDiamondData.fixedValue + curDiamondData.exValue;
		LocalSelfJsonData m_userData = PlayerPrfsTools.PlayData;
        m_userData.diamond += getDiamondCount;
        PlayerPrfsTools.Instance.SaveUserData(m_userData);
        GameDataController._instance.m_ScienceTreeController.ShowDiamond();

        txDiamondCount.text = getDiamondCount + string.Empty;
        objHintForBuyDiamond.SetActive(true);
        GameSoundController._instance.PlayAchievemtnShowSound();
    }
    //记录当前点击的是哪个钻石商品
    public void SetCurDiamondData(StoreGoodsDiamondData p_data)
    {
        curDiamondData = p_data;
    }
}
