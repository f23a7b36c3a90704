/*
 * Queues hint messages and shows them one at a time. Show methods and OtherHint_AddFereWordHint
 * append HintEvent entries to listOtherMsg. Each ShowHintText call displays the oldest entry,
 * routes it by type to a sound and possibly a dedicated panel, then removes it. Nothing appears
 * until ShowHintText is called, and an empty queue hides the common hint. The single instance is
 * published through _instance in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainHintController : MonoBehaviour
{
    [SerializeField] public Material Mt_Gray;
    /// <summary>
    /// Set in Awake; with more than one instance, the last to wake is the one used.
    /// </summary>
    public static MainHintController _instance;
    public Text txHint;
    public GameObject objHint;
    public GameObject objHintForBuyDiamond;
    public Text txBuyDiamondCount;
    public GameObject objHintForGetPoint;
    public Text txGetPointCount;
    public GameObject objFereHintTab;
    public Image imgFereIcon;
    public Text txFereHint;
    private System.Collections.Generic.List<HintEvent> listOtherMsg = new System.Collections.Generic.List<HintEvent>();
    private void Awake()
    {
        _instance = this;
    }
    public void ShowMainOtherHint(string text, bool isGoodEvent = true, bool ifPlaySound = true, HintType_MainOther type = HintType_MainOther.Common)
    {
        HintEvent mainEvent = new HintEvent();
        // Full-width commas are converted to ASCII commas before queuing.
        mainEvent.text = text.Replace('，', ',');
        mainEvent.isGoodEvent = isGoodEvent;
        mainEvent.ifPlaySound = ifPlaySound;
        mainEvent.type_mainOther = type;
        listOtherMsg.Add(mainEvent);
    }
    public void ShowTalentNotEnough()
    {
        // Not-enough hints leave isGoodEvent and ifPlaySound unset, since their handlers always
        // play the bad sound.
        HintEvent mainEvent = new HintEvent();
        mainEvent.text = LanguageController.GetText("tx_code_SciencePointNotHint");
        mainEvent.type_mainOther = HintType_MainOther.TalentNotEnough;
        listOtherMsg.Add(mainEvent);
    }
    public void ShowDiamondNotEnough()
    {
        HintEvent mainEvent = new HintEvent();
        mainEvent.text = LanguageController.GetText("tx_code_heirloomNotEnoughDiamond");
        mainEvent.type_mainOther = HintType_MainOther.DiamondNotEnough;
        listOtherMsg.Add(mainEvent);
    }
    public void ShowHintText()
    {
        if (listOtherMsg.Count != 0)
        {
            // The common hint is filled and shown first. Types with their own panels hide it again
            // while being routed.
            txHint.text = listOtherMsg[0].text;
            objHint.SetActive(true);
            // Routing happens before removal, so the entry is still at index 0; the queue is
            // strictly first in, first out.
            ShuntOtherHintMsg(listOtherMsg[0]);
            listOtherMsg.RemoveAt(0);
        }
        else
        {
            objHint.SetActive(false);
        }
    }
    private void ShuntOtherHintMsg(HintEvent e)
    {
        switch (e.type_mainOther)
        {
            // None, and any type without a case, shows the text with no sound.
            case HintType_MainOther.None:
                break;

            case HintType_MainOther.Common:
                OtherHint_Common(e);
                break;

            case HintType_MainOther.TalentNotEnough:
                OtherHint_TalentNotEnough(e);
                break;

            case HintType_MainOther.DiamondNotEnough:
                OtherHint_DiamondNotEnough(e);
                break;

            case HintType_MainOther.BuyDiamond:
                OtherHint_BuyDiamondCount(e);
                break;

            case HintType_MainOther.GetTalentPoint:
                OtherHint_GetPointCount(e);
                break;

            case HintType_MainOther.Achievement:
                OtherHint_Achievement(e);
                break;

            case HintType_MainOther.FereWord:
                OtherHint_ShowFereWordHint(e);
                break;

            default:
                break;
        }
    }

    private void OtherHint_Common(HintEvent e)
    {
        PlayGameOtherHintCommonSound(e);
    }

    private void OtherHint_TalentNotEnough(HintEvent e)
    {
        GameSoundController._instance.PlayEventBadSound();
    }

    private void OtherHint_DiamondNotEnough(HintEvent e)
    {
        GameSoundController._instance.PlayEventBadSound();
    }

    private void PlayGameOtherHintCommonSound(HintEvent e)
    {
        // ifPlaySound false keeps common hints silent; otherwise isGoodEvent chooses the good
        // sound or the failed-click sound.
        if (e.ifPlaySound)
        {
            if (e.isGoodEvent)
            {
                GameSoundController._instance.PlayEventGoodSound();
            }
            else
            {
                GameSoundController._instance.PlayOnClickButtonFailedSound();
            }
        }
    }

    private void OtherHint_BuyDiamondCount(HintEvent e)
    {
        objHint.SetActive(false);
        txBuyDiamondCount.text = e.text + string.Empty; ;
        objHintForBuyDiamond.SetActive(true);
        GameSoundController._instance.PlayAchievemtnShowSound();
    }

    private void OtherHint_GetPointCount(HintEvent e)
    {
        objHint.SetActive(false);
        txGetPointCount.text = e.text + string.Empty; ;
        objHintForGetPoint.SetActive(true);
        GameSoundController._instance.PlayAchievemtnShowSound();
    }

    private void OtherHint_Achievement(HintEvent e)
    {
        GameSoundController._instance.PlayAchievemtnShowSound();
    }

    /// <summary>
    /// The caller supplies the text and OtherMsg; the type is forced to FereWord so the queue
    /// routes it to the fere panel.
    /// </summary>
    public void OtherHint_AddFereWordHint(HintEvent m_Event, bool isGoodEvent = true, bool ifPlaySound = true)
    {
        m_Event.isGoodEvent = isGoodEvent;
        m_Event.ifPlaySound = ifPlaySound;
        m_Event.type_mainOther = HintType_MainOther.FereWord;
        listOtherMsg.Add(m_Event);
    }
    private void OtherHint_ShowFereWordHint(HintEvent e)
    {
        objHint.SetActive(false);
        ShowFereHint(e, true);
    }
    /// <summary>
    /// Public, so it can also be called directly, skipping the queue. Queued fere hints always pass
    /// tag_color true.
    /// </summary>
    public void ShowFereHint(HintEvent e,bool tag_color=true)
    {
        // Literal backslash-n sequences in the text become real line breaks.
        txFereHint.text = e.text.Replace("\\n", "\n") + string.Empty;
        // OtherMsg must convert to a valid index into Appointment_Persons_Datas; its head sprite
        // becomes the icon.
        imgFereIcon.sprite = GameDataController.Appointment_Persons_Datas[System.Convert.ToInt32(e.OtherMsg)].spHead;
        // true clears the material for a full-colour icon and plays the achievement sound. false
        // greys the icon with Mt_Gray and plays the failed-click sound.
        if (tag_color)
        {
            imgFereIcon.material = null;
            GameSoundController._instance.PlayAchievemtnShowSound();
        }
        else
        {
            imgFereIcon.material = Mt_Gray;
            GameSoundController._instance.PlayOnClickButtonFailedSound();
        }
        objFereHintTab.SetActive(true);
    }
}
