/*
 * Walks the player through a tutorial on the family influence screen. It places a highlight button
 * over a real button and moves to the next step when that button is clicked. ActGuid picks the
 * work for curStep. Step1 and Step2 copy the target button's click event, position and size onto
 * one of two overlay buttons. IncreaseStep hides the overlays, detaches itself, moves curStep on
 * and calls ActGuid again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class FamilyInfluenceGuid : MonoBehaviour {

    public Button btn_familyInfluence;
    public GameObject objBgMaskAll;
    private string maskName = string.Empty;

    public Text txMainWord;
    public GameObject objTalk;
    public Text txTalk;
    public GameObject objStep_LU;
    public Image mask_LU;
    public Button btnStep_LU;
    public Text txStep_LU;
    public GameObject objStep_RD;
    public Image mask_RD;
    public Button btnStep_RD;
    public Text txStep_RD;

    [HideInInspector]
    public GuidStep curStep = GuidStep.Step1;

    /// <summary>
    /// Reactivates the guide object first, so None keeps it visible with nothing shown, while any
    /// step value other than None, Step1 or Step2 hides it again.
    /// </summary>
    public void ActGuid() {
        gameObject.SetActive(true);
        switch (curStep) {
            case GuidStep.None:
                break;
            case GuidStep.Step1:                
                Step1();
                break;
            case GuidStep.Step2:
                Step2();
                break;
            default:
                gameObject.SetActive(false);
                break;
        }
    }

    string GetStepTx() {
        // The key ends with the numeric value of curStep, so each step reads its own localized
        // text from the language table.
        string tag = "tx_code_FamilyInfluenceGuidStep" + Convert.ToInt32(curStep);
        return LanguageController.GetText(tag);
    }

    private void Step1() {

        maskName = "mask_OnHook_1";
        UseStep_RD(btn_familyInfluence);
    }

    private void Step2() {

        maskName = "mask_OnHook_1";
        // Targets the first entry of the influence item data, which must exist and have its button
        // assigned before Step2 runs.
        Button btn = GameDataController.FamilyInfluenceItem_Data[0].btn;
        UseStep_LU(btn);
    }

    void UseStep_LU(Button btn) {

        txStep_LU.text = GetStepTx();

        // The overlay takes over the target's click event, so one click on it runs the real
        // button's handlers as well as IncreaseStep.
        btnStep_LU.onClick = btn.onClick;
        btnStep_LU.onClick.AddListener(IncreaseStep);
        btnStep_LU.transform.position = btn.transform.position;
        btnStep_LU.gameObject.GetComponent<RectTransform>().sizeDelta = btn.gameObject.GetComponent<RectTransform>().sizeDelta;

        objStep_LU.SetActive(true);
    }

    void UseStep_RD(Button btn) {

        txStep_RD.text = GetStepTx();

        btnStep_RD.onClick = btn.onClick;
        btnStep_RD.onClick.AddListener(IncreaseStep);
        btnStep_RD.transform.position = btn.transform.position;
        btnStep_RD.gameObject.GetComponent<RectTransform>().sizeDelta = btn.gameObject.GetComponent<RectTransform>().sizeDelta;

        objStep_RD.SetActive(true);

    }

    void ShowTalk(string words) {
        txTalk.text = words;
        objTalk.SetActive(true);
    }

    public void CloseTalk() {
        objTalk.SetActive(false);
        // Hides the talk box, then advances exactly as a click on an overlay would.
        IncreaseStep();
    }

    public void IncreaseStep() {
        // Advancing re-enters ActGuid at the end, so the next step is shown at once or the guide
        // is hidden when no step remains.
        curStep += 1;

        objBgMaskAll.SetActive(true);

        objStep_LU.SetActive(false);
        objStep_RD.SetActive(false);
        txMainWord.gameObject.SetActive(false);

        // Detaching IncreaseStep from both click events keeps it from firing again while the next
        // step is shown.
        btnStep_LU.onClick.RemoveListener(IncreaseStep);
        btnStep_RD.onClick.RemoveListener(IncreaseStep);
        
        
        ActGuid();
    }

}
