/*
 * Drives the checkpoint map. Init creates one OnHookMapItem per entry in
 * GameDataController.listOnHookCheckPoints, and those items call back here to choose a target
 * checkpoint. RestartAsk and ShowUnlockAsk raise confirmation dialogs. TurnToTargetCheckPoint then
 * retires the current checkpoint and makes willingCheckPoint the running one. It rebinds the
 * controller's shared OnHookItem objects to the target's saved item data and clears manager and
 * solo-addition state before refreshing the UI. SetTargetCheckPoint must run before either dialog
 * or the switch, since they all read willingCheckPoint.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 挂街版图
/// </summary>
public class OnHookMap : MonoBehaviour
{
    public GameObject objGuid;

    public OnHookController m_OnHookController;
    public GameObject objMapItemPre;
    public Transform tfContent;

    [HideInInspector]
    public OnHookCheckPoint willingCheckPoint;

    public GameObject objRestartAsk;
    public Text txRestartAsk;

    public GameObject objUnlockAsk;
    public Text txUnlockAsk;

    private List<OnHookMapItem> listMapItem = new List<OnHookMapItem>();

    public void Init()
    {
        foreach (Transform item in tfContent)
        {
            Destroy(item.gameObject);
        }

        foreach (OnHookCheckPoint checkPoint in GameDataController.listOnHookCheckPoints)
        {
            GameObject go = Instantiate(objMapItemPre, tfContent);
            OnHookMapItem mapItem = go.GetComponent<OnHookMapItem>();
            mapItem.m_OnHookMap = this;
            mapItem.Init(checkPoint);

            listMapItem.Add(mapItem);
        }
    }
    public void ShowMap()
    {
        LocalSelfJsonData saveClass = PlayerPrfsTools.PlayData;
        // The guide shows only on the first open. The flag is saved before showing it, so the
        // guide does not appear again.
        if (!saveClass.tag_onHookFirstInGlobal)
        {
            saveClass.tag_onHookFirstInGlobal = true;
            PlayerPrfsTools.Instance.SaveUserData(saveClass);
            objGuid.SetActive(true);
        }
        gameObject.SetActive(true);
    }
    public void CloseMap()
    {
        // With no checkpoint running there is nothing to return to, so the whole controller is
        // hidden instead of just the map.
        if(m_OnHookController.curCheckPoint == null)
        {
            m_OnHookController.gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(false);
    }
    public void UpdateMap()
    {
        foreach (OnHookMapItem item in listMapItem)
        {
            item.UpdateUI();
        }
    }

    public void RestartAsk()
    {
        if (GameDataController._instance.m_OnHookController.curCheckPoint != null)
        {
            GameSoundController._instance.PlayOnClickButtonSound();
            // The format text receives the current checkpoint's name, the target's name and the
            // current name again.
            string _text = string.Format(LanguageController.GetText("tx_code_OnHookRestartAsk"), m_OnHookController.curCheckPoint.oriData.name, willingCheckPoint.oriData.name, m_OnHookController.curCheckPoint.oriData.name);
            txRestartAsk.text = _text;
            objRestartAsk.SetActive(true);
        }
        else
        {
            // With no running checkpoint there is nothing to lose, so the switch happens without
            // asking.
            GameSoundController._instance.PlayOnHookEnterCountry();
            TurnToTargetCheckPoint();
        }
    }
    public void TurnToTargetCheckPoint()
    {
        if (m_OnHookController.curCheckPoint != null)
        {
            // The old checkpoint is marked Restart and reset before curCheckPoint is replaced,
            // because after the assignment it can no longer be reached here.
            m_OnHookController.curCheckPoint.saveData.checkPointState = OnHookCheckPoint_State.Restart;
            m_OnHookController.curCheckPoint.ResetSelfData();
            m_OnHookController.curCheckPoint.ResetItemDataOut();
        }

        m_OnHookController.curCheckPoint = willingCheckPoint;
        // Init_Part2 runs only while the controller's tag_init is false.
        if (!m_OnHookController.tag_init)
        {
            m_OnHookController.Init_Part2(true);
        }



        willingCheckPoint.saveData.tag_unlock = true;

        willingCheckPoint.saveData.checkPointState = OnHookCheckPoint_State.Running;
        // Items are moved to the target before manager counts are cleared and the data is written,
        // so the saved state matches the new checkpoint.
        MoveDataToNewCheckPoint();
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        // Placed manager counts are cleared, so GetSurplus no longer subtracts any placed
        // managers.
        ls.m_OnHookManagerState.ResetData();
        // 产业的单项加成已重置，已购买的记录也要重置
        m_OnHookController.m_OnHookSoloAddition.ResetDatas();
        PlayerPrfsTools.Instance.WriteOnHookCheckPointData(ls);
        // Extra addition is recalculated only after managers and solo additions are reset, so it
        // reflects the cleared state.
        m_OnHookController.CalExAddition();
        m_OnHookController.m_OnHookSoloAddition.ResetUI();
        UpdateMap();
        m_OnHookController.UpdateUI();
        m_OnHookController.ShowOrHideEntrustBtn();
        objRestartAsk.SetActive(false);
        objUnlockAsk.SetActive(false);
        gameObject.SetActive(false);
    }
    public void SetTargetCheckPoint(OnHookCheckPoint p_checkPoint)
    {
        willingCheckPoint = p_checkPoint;
    }

    /// <summary>
    /// 挂街技能由于数据乱了特意转移
    /// 挂街技能，经理人数据，设备
    /// </summary>
    private void MoveDataToNewCheckPoint()
    {
        //重置
        willingCheckPoint.listItems.Clear();
        // The target reuses the controller's OnHookItem objects rather than keeping its own.
        foreach (OnHookItem item in m_OnHookController.listItems)
        {
            willingCheckPoint.listItems.Add(item);
        }


        // Item i is bound to save entry i, so the controller must hold at least as many items as
        // the target has save entries. Each item gets its static data by saved ID, a full
        // countdown from oriData and the new owner, then runs ResetData and Init.
        for (int i = 0; i < willingCheckPoint.saveData.listItemSaveData.Count; i++)
        {
            OnHookItem item = willingCheckPoint.listItems[i];

            OnHookItemSaveData saveData = willingCheckPoint.saveData.listItemSaveData[i];
            item.saveData = saveData;


            item.oriData = GameDataController.dicOnHookItemData[saveData.ID];
            item.saveData.surplusSec = item.oriData.countDown;
            item.ownCheckPoint = willingCheckPoint;
            item.ResetData();
            item.Init();
        }
    }

    public void ShowUnlockAsk(OnHookCheckPoint p_checkPoint)
    {
        SetTargetCheckPoint(p_checkPoint);

        // The text names both the target and the current checkpoint, so a checkpoint must already
        // be running.
        string _text = string.Format(LanguageController.GetText("tx_code_OnHookUnlockAsk"), willingCheckPoint.oriData.name, m_OnHookController.curCheckPoint.oriData.name);
        txUnlockAsk.text = _text;
        objUnlockAsk.SetActive(true);
    }
    public void ActUnlock()
    {
        // The unlock-cost label moves from the target to the next checkpoint in the chain, if
        // there is one.
        willingCheckPoint.saveData.tag_showUnlockMoney = false;

        if (willingCheckPoint.nextCheckPoint != null)
        {
            willingCheckPoint.nextCheckPoint.saveData.tag_showUnlockMoney = true;
        }

        // Checkpoint data is written here before the switch, and TurnToTargetCheckPoint writes it
        // again after the manager reset.
        PlayerPrfsTools.Instance.WriteOnHookCheckPointData(null);
        TurnToTargetCheckPoint();

        objUnlockAsk.SetActive(false);


        // The achievement is recorded after the switch.
        AchievementController.Instance.OnHookFinishCheckPoint();

        // If the target has an associated fere, its unlock word is queued as a hint carrying the
        // fere ID, before the hints are shown.
        if (willingCheckPoint.fere != null)
        {
            string fereWord = willingCheckPoint.fere.onHookUnlockWord;
            if (willingCheckPoint.saveData.tag_unlock)
            {
                fereWord = willingCheckPoint.fere.onHookUnlockWord;
            }

            HintEvent hintEvent = new HintEvent();
            hintEvent.text = fereWord;
            hintEvent.OtherMsg = willingCheckPoint.fere.ID.ToString();
            MainHintController._instance.OtherHint_AddFereWordHint(hintEvent, true, true);
        }

        MainHintController._instance.ShowHintText();

        GameSoundController._instance.PlayOnHookEnterCountry();
    }
}
