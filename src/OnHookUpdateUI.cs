/*
 * Refreshes the hook screen's UI on timers using two coroutines that StartUpdate starts once.
 * Every 0.5 s it refreshes the item states, the multiplier time, the target-time panel and the
 * solo shop, each only when its object is active. Every 0.1 s it refreshes the controller's main
 * UI and the entrust tab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OnHookUpdateUI : MonoBehaviour
{
    [HideInInspector]
    public OnHookController m_OnHookController;

    public Coroutine cItemState;
    public Coroutine cMainUI;

    /// <summary>
    /// Keeps StartUpdate from starting a second pair of coroutines.
    /// </summary>
    private bool tag_start;

    public void StartUpdate()
    {
        if (!this.tag_start)
        {
            this.tag_start = true;
            // As with any Unity coroutine, these stop if this object is deactivated.
            cItemState = this.StartCoroutine(UpdateItemState());
            cMainUI = this.StartCoroutine(UpdateMainUI());
        }
    }

    IEnumerator UpdateItemState()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            if (GameDataController._instance.m_OnHookController.curCheckPoint == null)
            {
                yield return null;
            }

            // Items are refreshed only when a checkpoint exists and the controller object is
            // active.
            if (m_OnHookController.curCheckPoint != null && m_OnHookController.gameObject.activeSelf)
            {
                foreach (OnHookItem item in m_OnHookController.curCheckPoint.listItems)
                {
                    item.UpdateUnlockAndUpgradeBg();
                    item.UpdateUI();
                }
            }

            if (m_OnHookController.gameObject.activeSelf)
            {
                m_OnHookController.m_OnHookMulTime.UpdateUI();
            }
            if (m_OnHookController.m_OnHookTargetTimeIncome.gameObject.activeSelf)
            {
                m_OnHookController.m_OnHookTargetTimeIncome.UpdateUI();
            }
            if (m_OnHookController.m_OnHookSoloAddition.gameObject.activeSelf)
            {
                m_OnHookController.m_OnHookSoloAddition.UpdateUI();
            }
        }

    }

    IEnumerator UpdateMainUI()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            if (GameDataController._instance.m_OnHookController.curCheckPoint == null)
            {
                yield return null;
            }
            if (m_OnHookController.curCheckPoint != null && m_OnHookController.gameObject.activeSelf)
            {
                this.m_OnHookController.UpdateUI();
            }
            if (m_OnHookController.gameObject.activeSelf)
            {
                m_OnHookController.m_OnHookEntrustIn.UpdateEntrustTab();
            }
        }
    }
}
