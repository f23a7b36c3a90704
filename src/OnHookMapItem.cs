/*
 * One map entry for a checkpoint. Init binds it to its OnHookCheckPoint in both directions, fills
 * the static labels and background, and UpdateUI shows the button for the saved state plus the
 * unlock cost and fere icon. The buttons call back into OnHookMap. Open and Restart both set the
 * target and go through RestartAsk. AskUnlock checks the previous checkpoint's income before
 * ShowUnlockAsk, and Running just closes the map.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 挂机版图item
/// </summary>
public class OnHookMapItem : MonoBehaviour
{
    [HideInInspector]
    public OnHookCheckPoint m_OnHookCheckPoint;

    [HideInInspector]
    public OnHookMap m_OnHookMap;


    public Image bg;
    public Image iconFere;
    public Material Mt_Gray;

    public Text txNum;
    public Text txNum1;
    public Text txNum2;

    public Text txUnlockIncome;
    public Text txName;

    public GameObject objBtnOpen;
    public GameObject objBtnRunning;
    public GameObject objBtnRestart;
    public GameObject objBtnLock;

    

    public void Init(OnHookCheckPoint OnHookCheckPoint)
    {
        
        m_OnHookCheckPoint = OnHookCheckPoint;
        // The back-reference lets the checkpoint reach its own map entry.
        m_OnHookCheckPoint.OnHookMapItem = this;
        bg.sprite = GameDataController._instance.m_IconGatherController.dicIcon_OnHook[m_OnHookCheckPoint.oriData.bgName];

        // All three labels show position over total, for example "3/10" for checkpoint 3 of 10.
        txNum.text = m_OnHookCheckPoint.oriData.checkPointNum + "/" + GameDataController.listOnHookCheckPoints.Count;
        txNum1.text = m_OnHookCheckPoint.oriData.checkPointNum + "/" + GameDataController.listOnHookCheckPoints.Count;
        txNum2.text = m_OnHookCheckPoint.oriData.checkPointNum + "/" + GameDataController.listOnHookCheckPoints.Count;

        txName.text = m_OnHookCheckPoint.oriData.name;

        txUnlockIncome.gameObject.SetActive(true);

        UpdateUI();
    }

    public void UpdateUI()
    {

        // Everything is hidden first, so at most one state button is visible after the switch.
        txUnlockIncome.gameObject.SetActive(false);
        objBtnOpen.SetActive(false);
        objBtnRunning.SetActive(false);
        objBtnRestart.SetActive(false);
        objBtnLock.SetActive(false);

        switch (m_OnHookCheckPoint.saveData.checkPointState)
        {
            case OnHookCheckPoint_State.None:
                break;
            case OnHookCheckPoint_State.Waiting:
                objBtnLock.SetActive(true);
                break;
            case OnHookCheckPoint_State.Open:
                objBtnOpen.SetActive(true);
                break;
            case OnHookCheckPoint_State.Running:
                objBtnRunning.SetActive(true);
                break;
            // None and Finished show no button.
            case OnHookCheckPoint_State.Finished:
                break;
            case OnHookCheckPoint_State.Restart:
                objBtnRestart.SetActive(true);
                break;
            default:
                break;
        }




        // The cost label appears only on a checkpoint whose tag_showUnlockMoney is set, which
        // ActUnlock moves along the chain.
        if (m_OnHookCheckPoint.saveData.tag_showUnlockMoney)
        {
            string _num = MoneyFormat.Default(m_OnHookCheckPoint.oriData.unlockIncome);
            string tx_num = string.Format(LanguageController.GetText("tx_code_OnHookCheckPointUnlockIncome"), _num);

            txUnlockIncome.text = tx_num;
            txUnlockIncome.gameObject.SetActive(true);
        }

        // A fereID of zero means no fere. Otherwise the head sprite is shown, drawn with Mt_Gray
        // while the checkpoint is locked.
        if(m_OnHookCheckPoint.oriData.fereID == 0)
        {
            iconFere.gameObject.SetActive(false);
        }
        else
        {
            iconFere.sprite = m_OnHookCheckPoint.fere.spHead;
            iconFere.gameObject.SetActive(true);
            if (m_OnHookCheckPoint.saveData.tag_unlock)
            {
                iconFere.material = null;
            }
            else
            {
                iconFere.material = Mt_Gray;
            }
        }
    }

    public void Restart()
    {
        m_OnHookMap.SetTargetCheckPoint(m_OnHookCheckPoint);
        m_OnHookMap.RestartAsk();
    }

    public void Running()
    {
        m_OnHookMap.gameObject.SetActive(false);
        GameSoundController._instance.PlayOnClickButtonCloseSound();
    }
    public void Open()
    {
        m_OnHookMap.SetTargetCheckPoint(m_OnHookCheckPoint);
        m_OnHookMap.RestartAsk();
    }

    public void AskUnlock()
    {
        double unlockIncome = 0;
        if (GameDataController._instance.m_OnHookController.tag_testReduceGoal)
        {
            unlockIncome = 5;
        }
        else
        {
            // The income needed is ten to the power of unlockA + unlockB + unlockC; for example 2
            // + 3 + 1 = 6 needs 1,000,000. When tag_testReduceGoal is set, the threshold is 5
            // instead.
            double unlockNum = m_OnHookCheckPoint.oriData.unlockA + m_OnHookCheckPoint.oriData.unlockB + m_OnHookCheckPoint.oriData.unlockC;
            unlockIncome = System.Math.Pow(10, unlockNum);
        }

        // The threshold is compared with the previous checkpoint's income, so formerCheckPoint
        // must be set on any checkpoint that offers unlocking.
        if (m_OnHookCheckPoint.formerCheckPoint.saveData.income >= unlockIncome)
        {
            m_OnHookMap.ShowUnlockAsk(m_OnHookCheckPoint);
            GameSoundController._instance.PlayOnClickButtonSound();
        }
        else
        {
            string tx = string.Format(LanguageController.GetText("tx_code_OnHookCheckPointLock"));
            MainHintController._instance.ShowMainOtherHint(tx, false, true, HintType_MainOther.Common);
            MainHintController._instance.ShowHintText();
        }
    }

    public void SayFereWord()
    {
        // The lock word is the default, and the unlock word replaces it once the checkpoint is
        // unlocked. The flag tells the hint which form to show.
        string fereWord = m_OnHookCheckPoint.fere.onHookLockWord;
        bool tag_unlock = false;
        if (m_OnHookCheckPoint.saveData.tag_unlock)
        {
            fereWord = m_OnHookCheckPoint.fere.onHookUnlockWord;
            tag_unlock = true;
        }

        HintEvent hintEvent = new HintEvent();
        hintEvent.text = fereWord;
        hintEvent.OtherMsg = m_OnHookCheckPoint.fere.ID.ToString();
        MainHintController._instance.ShowFereHint(hintEvent, tag_unlock);
        MainHintController._instance.ShowHintText();
    }
}
