/*
 * Talent tab of the store, built the same way as the diamond tab. On first enable it creates one
 * StoreGoodsTalent entry per record in GameDataController.StoreGoodsTalent_Data. It serves their
 * icons by sprite name from a dictionary built on first use. BuySciencePoint credits fixedValue
 * plus exValue of the offer last passed to SetCurTalentData to the saved science points. It then
 * refreshes the science button and the point display.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoreTalent : MonoBehaviour
{
    private bool tag_init;
    private bool tag_initDicIcon;

    public Transform tfContent;
    public GameObject objTalentPre;
    private StoreGoodsTalentData curTalentData;
    public List<Sprite> listIcon = new List<Sprite>();
    public  Dictionary<string, Sprite> dicIcon = new Dictionary<string, Sprite>();

    
    private void OnEnable()
    {
        if (!tag_init)
        {
            tag_init = true;
            Init();
        }
    }   

    //加载购买天赋点
    private void Init()
    {
        foreach (Transform item in tfContent)
        {
            GameObject.Destroy(item.gameObject);
        }
        //  购买天赋点
		foreach (StoreGoodsTalentData data in GameDataController.StoreGoodsTalent_Data)
        {
            GameObject obj = GameObject.Instantiate(objTalentPre,tfContent);
            StoreGoodsTalent script = obj.GetComponent<StoreGoodsTalent>();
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
			// An unknown name is logged and returns a null sprite.
			result = dicIcon[p_iconName];
		}
		catch (System.Exception)
		{
			Debug.Log("没有名称为"+p_iconName+"的天赋点图片");
		}
		return result;
	}

    //初始化图标
    private void InitDicIcon() 
	{
		tag_initDicIcon = true;
		foreach (Sprite sp in listIcon)
		{
			// Duplicate sprite names make Add throw partway through the list.
			dicIcon.Add(sp.name,sp);
		}
	}
    //成功购买天赋点，添加天赋点，保存玩家数据
    public void BuySciencePoint()
    {
        // Needs SetCurTalentData to have run first; for example, 5 + 1 adds 6 points.
        int getSciencePoint = curTalentData.fixedValue + curTalentData.exValue;
        LocalSelfJsonData m_userData = PlayerPrfsTools.PlayData;
        m_userData.sciencePoint += getSciencePoint;
        PlayerPrfsTools.Instance.SaveUserData(m_userData);
        GameDataController._instance.m_GameStrartController.RefreshScienceButton();
        GameDataController._instance.m_ScienceTreeController.ShowSciencePoint();
    }
    //记录当前点击的是哪个天赋点商品
    public void SetCurTalentData(StoreGoodsTalentData p_data)
    {
        curTalentData = p_data;
    }
}
