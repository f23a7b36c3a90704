/*
 * Walks the player through the idle system's first steps, resuming from the step stored in the
 * save record. ActGuid shows the current step. Click steps cover the screen with a mask and place
 * a step button over the target, while waiting steps show only a text and are advanced from other
 * components through IncreaseStep. IncreaseStep saves the next step and calls ActGuid again; the
 * chain ends when the step passes Step4 and FinishGuid marks the guide done and re-enables three
 * store buttons.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 挂机系统新手引导，步骤保存在LocalSelfJsonData.m_OnHookGuidStep
/// </summary>
public class OnHookGuid : MonoBehaviour
{
    public OnHookController m_OnHookController;
    public GameObject objBgMaskAll;
    public Text txMainWord;
    public GameObject objStep;
    public Button btnStep;
    public Text txStep;

    /// <summary>
    /// 启动(继续)引导
    /// </summary>
    public void ActGuid()
    {
        gameObject.SetActive(true);
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        switch (ls.m_OnHookGuidStep)
        {
            case OnHookGuidStep.None:
            case OnHookGuidStep.Step1:
                // None is turned into Step1 here but is only saved once IncreaseStep runs.
                ls.m_OnHookGuidStep = OnHookGuidStep.Step1;
                Step1();
                break;
            case OnHookGuidStep.Step2:
                Step2();
                break;
            case OnHookGuidStep.Step3:
                Step3();
                break;
            case OnHookGuidStep.Step4:
                Step4();
                break;
            default:
                FinishGuid();
                break;
        }
    }

    string GetStepTx(OnHookGuidStep step)
    {
        // The step's number builds the text key, e.g. Step3 gives tx_code_OnHookGuidStep3.
        string tag = "tx_code_OnHookGuidStep" + Convert.ToInt32(step);
        return LanguageController.GetText(tag);
    }

    /// <summary>
    /// 指向第一个产业的经理按钮
    /// </summary>
    private void Step1()
    {
        UseStep(m_OnHookController.curCheckPoint.listItems[0].btn_manager1, OnHookGuidStep.Step1);
        btnStep.onClick.AddListener(ClickStep1);
    }
    void ClickStep1()
    {
        // Opens the manager choice for slot 0 of the first industry, then moves on to the waiting
        // Step2.
        m_OnHookController.curCheckPoint.listItems[0].ShowManagerSelectTable(0);
        IncreaseStep();
    }

    /// <summary>
    /// 等待选择经理(OnHookManagerItem.Select中推进)
    /// </summary>
    private void Step2()
    {
        // Disables the manager list's close button for this step, so the list can't be dismissed
        // with it.
        m_OnHookController.m_OnHookManagerSelect.btnClose.interactable = false;
        ShowWord(OnHookGuidStep.Step2);
    }

    /// <summary>
    /// 指向挂机效率按钮
    /// </summary>
    private void Step3()
    {
        UseStep(m_OnHookController.btn_mulTime, OnHookGuidStep.Step3);
        btnStep.onClick.AddListener(ClickStep3);
    }
    void ClickStep3()
    {
        m_OnHookController.m_OnHookMulTime.gameObject.SetActive(true);
        IncreaseStep();
    }

    /// <summary>
    /// 等待获得效率加成或关闭(OnHookMulTime中推进)
    /// </summary>
    private void Step4()
    {
        ShowWord(OnHookGuidStep.Step4);
    }

    void UseStep(Button btn, OnHookGuidStep step)
    {
        objBgMaskAll.SetActive(true);
        txStep.text = GetStepTx(step);
        // Old listeners are cleared here, so each click step runs only the handler its caller adds
        // next.
        btnStep.onClick.RemoveAllListeners();
        //遮罩按钮覆盖在目标按钮上
        btnStep.transform.position = btn.transform.position;
        // Copying position and size makes the step button cover exactly the target button.
        btnStep.gameObject.GetComponent<RectTransform>().sizeDelta = btn.gameObject.GetComponent<RectTransform>().sizeDelta;
        objStep.SetActive(true);
    }

    void ShowWord(OnHookGuidStep step)
    {
        //等待步骤不遮挡界面
        objBgMaskAll.SetActive(false);
        txMainWord.text = GetStepTx(step);
        txMainWord.gameObject.SetActive(true);
    }

    /// <summary>
    /// 进入下一步
    /// </summary>
    public void IncreaseStep()
    {
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        // From Step4 this gives Finish, which ActGuid sends to FinishGuid.
        ls.m_OnHookGuidStep += 1;
        PlayerPrfsTools.Instance.SaveUserData(ls);

        objStep.SetActive(false);
        txMainWord.gameObject.SetActive(false);
        btnStep.onClick.RemoveAllListeners();

        ActGuid();
    }

    /// <summary>
    /// 引导完成
    /// </summary>
    private void FinishGuid()
    {
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        ls.tag_onHookGuid = true;
        PlayerPrfsTools.Instance.SaveUserData(ls);
        m_OnHookController.tag_showGuid = false;
        GameDataController._instance.m_GameStrartController.btnStoreTalent.interactable = true;
        GameDataController._instance.m_GameStrartController.btnStoreDiamond.interactable = true;
        GameDataController._instance.m_GameStrartController.btnWatchADGetTalent.interactable = true;
        gameObject.SetActive(false);
    }
}
