/*
 * Lets the player choose which goods are sold, and the panel may close only with eight selected.
 * On first enable it builds one GoodsSelectItem and one prefab instance per item data and wires
 * each button to SelectGoods. Later enables refresh the entries from itemSelectDatas. Selections
 * change only the in-memory flags and goodsCount until Close copies them to itemSelectDatas and
 * the saved JSON. ResetGoods restores the default set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GoodsSelect : MonoBehaviour {

    public ScienceTreeController m_scienceTreeController;

    List<GoodsSelectItem> listGoodsItem = new List<GoodsSelectItem>();
    /// <summary>
    /// Set by Init so that later OnEnable calls refresh the entries instead of rebuilding the list
    /// and prefabs.
    /// </summary>
    bool tag_init = false;

    public GameObject preSelectItem;
    public Transform tfContent;

    public Material mt_Gray;
    public Sprite spQuestionMark;
    public Text txCount;

    public GameObject objSelect;

    public Text txGoodsIntroduce;

    public Sprite[] iconSprites;
    public Dictionary<string, Sprite> dicIcon = new Dictionary<string, Sprite>();

    private void OnEnable() {
        if (!tag_init) {
            Init();
        }
        else {
            RefreshUI();
        }
    }

    void Init() {

        // Flips false to true; Init only runs while tag_init is false, so this marks the list as
        // built.
        tag_init = !tag_init;

        txGoodsIntroduce.text = string.Empty;

        txCount.text = GameDataController._instance.goodsCount + string.Empty;

        foreach (ItemData data in GameDataController.itemDatas) {

            GoodsSelectItem item = new GoodsSelectItem();
            item.ID = data.ID;
            item.name = data.name;
            // Icons are looked up under the icon name with _1 appended, so iconSprites must hold a
            // sprite with that name for every item or the dictionary lookup below throws.
            item.iconName = data.iconName + "_1";
            item.tag_default = data.tag_default;
            item.tag_sell = data.tag_sell;
            item.tag_unlock = data.tag_unlock;
            item.txIntroduce = data.txIntroduce;

            listGoodsItem.Add(item);
        }

        foreach(Sprite sp in iconSprites) {
            // Dictionary.Add throws on a repeated key, so every sprite in iconSprites needs a
            // distinct name.
            dicIcon.Add(sp.name, sp);
        }

        // Clears placeholder children first; Destroy takes effect at the end of the frame, so the
        // new instances are not affected.
        foreach(Transform tf in tfContent) {
            Destroy(tf.gameObject);
        }

        foreach(GoodsSelectItem item in listGoodsItem) {

            GameObject obj = Instantiate(preSelectItem, tfContent);
            item.objItem = obj;
            // Relies on a fixed prefab layout: child 0's first child holds the icon, the icon's
            // first child holds the name text, and child 1 holds the button.
            item.imgIcon = obj.transform.GetChild(0).GetChild(0).GetComponent<Image>();
            item.txName = obj.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>();
            item.btn = obj.transform.GetChild(1).GetComponent<Button>();
            
            item.spIcon = dicIcon[item.iconName];
            item.txName.text = item.name;
            item.mt_Gray = mt_Gray;
            item.spQuestionMark = spQuestionMark;

            // Locked goods show a question mark and the lock text; unlocked goods show an orange
            // name in full color when sold and a gray one when not.
            if (!item.tag_unlock) {
                item.imgIcon.sprite = spQuestionMark;
                item.txName.text = LanguageController.GetText( "tx_ui_lock");
            }
            else {
                item.imgIcon.sprite = dicIcon[item.iconName];
                if (item.tag_sell) {
                    item.imgIcon.material = null;
                    item.txName.color = new Color32(238, 85, 23, 255);

                }
                else {
                    item.imgIcon.material = mt_Gray;
                    item.txName.color = new Color32(99, 99, 99, 255);
                }
            }

            // Each loop iteration has its own item variable, so each button selects its own entry.
            item.btn.onClick.AddListener(() => {
                SelectGoods(item);
            });
        }

    }

    void RefreshUI() {

        txGoodsIntroduce.text = string.Empty;

        txCount.text = GameDataController._instance.goodsCount + string.Empty;

        foreach (GoodsSelectItem item in listGoodsItem) {
            // itemSelectDatas is indexed by item ID, so every listed ID must be a valid key there.
            item.tag_sell = GameDataController.itemSelectDatas[item.ID].tag_sell;
            item.tag_unlock = GameDataController.itemSelectDatas[item.ID].tag_unlock;
            item.RefreshUI();
        }

    }

    void SelectGoods(GoodsSelectItem item) {

        GameSoundController._instance.PlayOnClickButtonSound();

        if (!item.tag_unlock)
        {
            txGoodsIntroduce.text = LanguageController.GetText("tx_code_NeedUnlockHint");
        }
        else
        {
            txGoodsIntroduce.text = item.txIntroduce;
        }

        // A locked item also queues the hint on the science tree controller and returns before any
        // toggle.
        if(!item.tag_unlock)
        {

            string msg1 = LanguageController.GetText("tx_code_NeedUnlockHint");
            m_scienceTreeController.listOtherMsg.Add(msg1);
            m_scienceTreeController.ShowHit();
            return;
        }

        if (!item.tag_sell) {
            // Eight is the cap: with the count at 7, selecting one more makes 8, and at 8 a
            // further selection only shows a hint.
            if (GameDataController._instance.goodsCount == 8) {

                string msg = LanguageController.GetText("tx_code_eightItemHint");
                m_scienceTreeController.listOtherMsg.Add(msg);
                m_scienceTreeController.ShowHit();
                return;
            }

            item.tag_sell = !item.tag_sell;
            item.RefreshUI();
            GameDataController._instance.goodsCount += 1;
            txCount.text = GameDataController._instance.goodsCount + string.Empty;
        }
        else {
            
            // Deselecting always succeeds, so the count can drop below 8, and Close then refuses.
            item.tag_sell = !item.tag_sell;
            item.RefreshUI();
            GameDataController._instance.goodsCount -= 1;
            txCount.text = GameDataController._instance.goodsCount + string.Empty;
        }

    }

    public bool Close() {

        // With fewer than 8 selected, objSelect is shown and false is returned, so the caller
        // keeps the panel open.
        if(GameDataController._instance.goodsCount < 8) {
            objSelect.SetActive(true);
            return false;
        }

        LocalSelfJsonData localSelfJsonData = PlayerPrfsTools.PlayData;
        GoodsStateList goodsStateList = JsonUtility.FromJson<GoodsStateList>(localSelfJsonData.goodsState);

        // Every entry is copied into the runtime data and the parsed goods state in one pass, and
        // the JSON is saved once afterwards.
        foreach (GoodsSelectItem item in listGoodsItem) {
            GameDataController.itemSelectDatas[item.ID].tag_sell = item.tag_sell;
            GoodsState itemState = FileController.FindGoodsState(ref goodsStateList, item.ID);
            itemState.tag_sell = item.tag_sell;
        }

        string jsonData = JsonUtility.ToJson(goodsStateList);
        localSelfJsonData.goodsState = jsonData;
        PlayerPrfsTools.Instance.SaveUserData(localSelfJsonData);

        GameDataController._instance.goodsCount = 8;

        return true;
    }

    public void ResetGoods() {

        GameSoundController._instance.PlayOnClickButtonSound();

        // Only runtime data and the display change here; the saved JSON is updated the next time
        // Close succeeds.
        foreach (GoodsSelectItem item in listGoodsItem) {

            if (item.tag_default) {
                GameDataController.itemSelectDatas[item.ID].tag_sell = true;
                item.tag_sell = true;
            }
            else {
                GameDataController.itemSelectDatas[item.ID].tag_sell = false;
                item.tag_sell = false;
            }

            item.RefreshUI();
        }

        // The count is set straight to 8 and the objSelect notice is hidden.
        GameDataController._instance.goodsCount = 8;
        txCount.text = GameDataController._instance.goodsCount + string.Empty;

        objSelect.SetActive(false);
    }

}
