/*
 * Shows the spouse page (portrait, name, words and a property line), or a no-one message when
 * there is no spouse. The player can try for a child while attempts remain; success is limited by
 * a child cap and by a chance that falls with the year, and marks a pregnancy. Divorce writes a
 * record and clears the spouse, and ShowSelectTable refuses to open it during a pregnancy.
 * UpdateData restores the attempts, and ResetData also clears the pregnancy.
 */
using UnityEngine;
using UnityEngine.UI;

public class KnapsackShowFere : MonoBehaviour
{
    Player m_Player;

    public Image imgTouxiang;
    public Text txNoOne;
    public Text txFereWords;
    public Text txFereProperty;

    public GameObject objBtnFereName;
    public GameObject objDivorce;

    public GameObject objBg_Mask;
    public GameObject objFereWords;
    public GameObject objFereProperty;
    public GameObject objFereName;
    public Text txFereName;
    public Button btn_makeClose;
    public Text txMakeClose;
    /// <summary>
    /// Set by a successful attempt and cleared only by ResetData; while true, divorce is blocked.
    /// </summary>
    public bool tag_pregnancy;//怀孕标记
    /// <summary>
    /// Makes SetMsg write the attempt text only on the first show; later changes update the text
    /// directly.
    /// </summary>
    public bool tag_initMakeCloseText;
    public ChildController m_ChildController;

    //自定义表UI功能实现
    public GameObject objSelectTable;
    public Text txSelectTitle;

    public GameObject objHint;
    public Text txHint;
    private void Awake()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    private void OnEnable()
    {
        SetMsg();
    }

    /// <summary>
    /// Attempts left. Only failures decrement it, and UpdateData and ResetData set it back to 3.
    /// </summary>
    private int makeCloseNum = 3;
    void SetMsg()
    {
        if (m_Player.fere == null)
        {
            txNoOne.gameObject.SetActive(true);

            objBtnFereName.SetActive(false);
            objFereName.SetActive(false);
            objFereWords.gameObject.SetActive(false);
            objFereProperty.gameObject.SetActive(false);
            btn_makeClose.gameObject.SetActive(false);
        }
        else
        {
            txNoOne.gameObject.SetActive(false);

            imgTouxiang.sprite = m_Player.fere.spHead;
            txFereName.text = m_Player.fere.name;
            txFereWords.text = m_Player.fere.afterMarriageWords;
            // Only the part before the first '(' is shown; text without '(' is shown whole.
            txFereProperty.text = m_Player.fere.afterMarriagePropertyWords.Split('(')[0];

            objBtnFereName.SetActive(true);
            objFereName.SetActive(true);
            objFereWords.gameObject.SetActive(true);
            objFereProperty.gameObject.SetActive(true);

            btn_makeClose.gameObject.SetActive(true);
            if (!tag_initMakeCloseText)
            {
                tag_initMakeCloseText = true;
                string makeCloseText = string.Format(LanguageController.GetText("tx_code_makeClose"), makeCloseNum);
                txMakeClose.text = makeCloseText;
            }
        }
    }
    //重写：对方离婚
    public void Divorce()
    {
        GameSoundController._instance.PlayOnClickButtonSound();

        // The record is built before fere is cleared because it needs the spouse's name.
        string tempMsg = string.Format(LanguageController.GetText("tx_code_BreakUpRecord"), GameDataController.year, m_Player.fere.name);
        m_Player.addPlayerRecord(tempMsg);
        m_Player.fere.curGoodFeeling = 99;
        SolveChildrenProblem();
        m_Player.fere.Divorce();
        // Cleared after fere.Divorce() runs, which still needs the reference.
        m_Player.fere = null;

        txNoOne.gameObject.SetActive(true);
        objDivorce.SetActive(false);

        objBtnFereName.SetActive(false);
        objFereName.SetActive(false);
        objFereWords.gameObject.SetActive(false);
        objFereProperty.gameObject.SetActive(false);
        btn_makeClose.gameObject.SetActive(false);
    }
    void SolveChildrenProblem()
    {
    }
    //尝试要孩子
    public void MakeClose()
    {
        // With no attempts left, only a hint is shown and nothing else changes.
        if (makeCloseNum <= 0)
        {
            GameSoundController._instance.PlayEventBadSound();
            //次数不满足
            txHint.text = LanguageController.GetText("tx_code_makeCloseLimit");

            objHint.SetActive(true);
            return;
        }

        if (CheckMakeCloseSuccess())
        {
            GameSoundController._instance.PlayAchievemtnShowSound();

            tag_pregnancy = true;

            if (m_Player.tag_mustpregnant)
            {
                GameHintController._instance.ShowOtherInformEventHint(string.Empty, true, true, false, HintType_Other.TreasureSkill);
                GameHintController._instance.ShowHintText();
            }
            else
            {
                txHint.text = LanguageController.GetText("tx_code_makeCloseSuccess");
                objHint.SetActive(true);

            }

            ///Ui设置
            btn_makeClose.enabled = false;
            // The button stays disabled until UpdateData or ResetData enables it again.
            txMakeClose.text = LanguageController.GetText("tx_code_inPregancy");
        }
        else
        {
            GameSoundController._instance.PlayOnClickButtonFailedSound();

            // Same child limit as CheckMakeCloseSuccess; here it only chooses which hint to show.
            int childLimit = 3;
            if (m_Player.tag_upChildrenCount)
            {
                childLimit = m_Player.childrenHighestLimit;
            }
            if (m_ChildController.allChilds.Count >= childLimit)
            {
                txHint.text = LanguageController.GetText("tx_code_childNumlimit");
            }
            else
            {
                txHint.text = LanguageController.GetText("tx_code_nothingHappen");
            }

            // At 0, the next press goes to the limit branch above.
            makeCloseNum--;
            string makeCloseText = string.Format(LanguageController.GetText("tx_code_makeClose"), makeCloseNum);
            txMakeClose.text = makeCloseText;


            objHint.SetActive(true);
        }
    }

    /// <summary>
    /// Fails once the child count reaches the limit (3, or childrenHighestLimit when raised). Below
    /// it, the attempt always succeeds if the must-pregnant flag is set; otherwise it rolls against
    /// the year-based chance.
    /// </summary>
    bool CheckMakeCloseSuccess()
    {
        //以孩子上限为前提条件
        int childLimit = 3;

        if (m_Player.tag_upChildrenCount)
        {
            childLimit = m_Player.childrenHighestLimit;
        }
        if (m_ChildController.allChilds.Count >= childLimit)
        {
            return false;
        }

        //***特有时间:行为触发条件，必中
        if (m_Player.tag_mustpregnant)
        {
            return true;
        }

        //成功概率随年份递减，最低为0.02
        float dropPerYear = -0.005f;
        float startRate = 0.38f;
        // Year 20 gives 0.38 − 0.1 = 0.28. From year 72 the raw value is 0.02 or lower, so the
        // floor of 0.02 applies.
        float temp = dropPerYear * GameDataController.year + startRate;
        float tempMin = 0.02f;
        float f = Mathf.Max(temp, tempMin);
        // A float Random.Range includes both ends; a roll strictly below f succeeds.
        float random = Random.Range(0f, 1f);


        if (random < f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Restores three attempts and the button, but leaves tag_pregnancy set.
    /// </summary>
    public void UpdateData()
    {
        btn_makeClose.enabled = true;

        makeCloseNum = 3;
        string makeCloseText = string.Format(LanguageController.GetText("tx_code_makeClose"), makeCloseNum);
        txMakeClose.text = makeCloseText;
    }

    public void ShowSelectTable()
    {
        //怀孕状态时，无法离婚
        if (tag_pregnancy)
        {
            //怀孕时不可以分手的提示
            txHint.text = LanguageController.GetText("tx_code_pregancyDontDivorce");
            objHint.SetActive(true);
        }
        else
        {
            //调用自定义表
            //约定字符串:
            txSelectTitle.text = LanguageController.GetText("tx_ui_leaveFere");
            objSelectTable.SetActive(true);
        }
    }

    /// <summary>
    /// Unlike UpdateData, this also clears the pregnancy.
    /// </summary>
    public void ResetData()
    {
        tag_pregnancy = false;

        btn_makeClose.enabled = true;

        makeCloseNum = 3;
        string makeCloseText = string.Format(LanguageController.GetText("tx_code_makeClose"), makeCloseNum);
        txMakeClose.text = makeCloseText;
    }
}
