/*
 * Maps each family influence item ID to an unlock effect and carries it out when the item's
 * delegate fires. GetSpecialEvent subscribes one handler per ID. The handlers unlock a goods item,
 * an industry, a car, a house or a recruit, or they raise how many companies or ball teams may be
 * created. Goods unlocks are written both to runtime data and to the saved JSON, while the other
 * unlocks only change runtime data. IDs with no case get a handler that only logs the ID.
 */
using UnityEngine;
using LitJson;

public class FamilyInfluenceSpecialEvent : MonoBehaviour
{
    /// <summary>
    /// Per-instance allowances starting at 1, which the unlock methods raise and then copy into
    /// GameDataController.
    /// </summary>
    private int allowCreateCompanyCount = 1;
    private int allowCreateBallTeamCount = 1;

    public void GetSpecialEvent(FamilyInfluenceItem target) {
        // Cases 1001 through 1017 follow a repeating pattern of goods, industry, car, house, then
        // a recruit or an extra company or ball team allowance.
        switch (target.ID) {
            case 1001:
                target.delSpecialEvent += UnlockGoods1001;
                break;
            case 1002:
                target.delSpecialEvent += UnlockIndustry1002;
                break;
            case 1003:
                target.delSpecialEvent += UnlockCar1003;
                break;
            case 1004:
                target.delSpecialEvent += UnlockHouse1004;
                break;
            case 1005:
                target.delSpecialEvent += UnlockFere1005;
                break;

            case 1006:
                target.delSpecialEvent += UnlockGoods1006;
                break;
            case 1007:
                target.delSpecialEvent += UnlockIndustry1007;
                break;
            case 1008:
                target.delSpecialEvent += UnlockCar1008;
                break;
            case 1009:
                target.delSpecialEvent += UnlockHouse1009;
                break;
            case 1010:
                target.delSpecialEvent += UnlockFere1010;
                break;

            case 1011:
                target.delSpecialEvent += UnlockCreateMoreCompany1011;
                break;
            case 1012:
                target.delSpecialEvent += UnlockGoods1012;
                break;
            case 1013:
                target.delSpecialEvent += UnlockIndustry1013;
                break;
            case 1014:
                target.delSpecialEvent += UnlockCar1014;
                break;
            case 1015:
                target.delSpecialEvent += UnlockHouse1015;
                break;
            case 1016:
                target.delSpecialEvent += UnlockCreateMoreBallTeam1016;
                break;
            case 1017:
                target.delSpecialEvent += UnlockFere1017;
                break;

            default:
                // The lambda captures target, so the logged ID is the one known when the handler
                // was attached.
                target.delSpecialEvent += (FamilyInfluenceItem item) => {
                    GetSpecialEventFail(target.ID);
                };
                break;
        }
    }

    private void GetSpecialEventFail(int EventID) {
        Debug.Log("不含有代号为 " + EventID + " 的家族势力方法");
        return;
    }

    #region 物品

    private void UnlockGoods1001(FamilyInfluenceItem item) {
        UnlockGoods(ItemName.Gouliang);
    }

    private void UnlockIndustry1002(FamilyInfluenceItem item) {
        UnlockIndustry(IndustryName.ZhiYaoChang);
    }

    private void UnlockCar1003(FamilyInfluenceItem item) {
        UnlockCar(1005);
    }

    private void UnlockHouse1004(FamilyInfluenceItem item) {
        UnlockHouse(1009);
    }

    private void UnlockFere1005(FamilyInfluenceItem item) {
        UnlockFere(3001);
    }

    private void UnlockGoods1006(FamilyInfluenceItem item) {
        UnlockGoods(ItemName.Baobao);
    }

    private void UnlockIndustry1007(FamilyInfluenceItem item) {
        UnlockIndustry(IndustryName.XinPianChang);
    }

    private void UnlockCar1008(FamilyInfluenceItem item) {
        UnlockCar(1003);
    }

    private void UnlockHouse1009(FamilyInfluenceItem item) {
        UnlockHouse(1005);
    }

    private void UnlockFere1010(FamilyInfluenceItem item) {
        UnlockFere(3002);
    }

    private void UnlockCreateMoreCompany1011(FamilyInfluenceItem item) {
        UnlockCreateMoreCompany(2);
    }

    private void UnlockGoods1012(FamilyInfluenceItem item) {
        UnlockGoods(ItemName.Wanju);
    }

    private void UnlockIndustry1013(FamilyInfluenceItem item) {
        UnlockIndustry(IndustryName.RenGongZhiNeng);
    }

    private void UnlockCar1014(FamilyInfluenceItem item) {
        UnlockCar(1001);
    }

    private void UnlockHouse1015(FamilyInfluenceItem item) {
        UnlockHouse(1001);
    }

    private void UnlockCreateMoreBallTeam1016(FamilyInfluenceItem item) {
        UnlockCreateMoreBallTeam(2);
    }

    private void UnlockFere1017(FamilyInfluenceItem item) {
        UnlockFere(3003);
    }

    #endregion

    #region 行业类

    private void UnlockGoods(ItemName name) {        
        // Only the first item data with a matching name is unlocked; if none matches, nothing
        // changes and nothing is saved.
        foreach(ItemData itemData in GameDataController.itemDatas) {            
            if(itemData.m_ItemName == name) {
                itemData.tag_unlock = true;                
                LocalSelfJsonData localSelfJsonData = PlayerPrfsTools.PlayData;
                // The saved goods state is parsed from JSON, the matching entry flagged,
                // re-serialized and stored, so the unlock is kept across sessions and not only in
                // itemDatas.
                GoodsStateList goodsStateList = JsonUtility.FromJson<GoodsStateList>(localSelfJsonData.goodsState);
                GoodsState itemState = FileController.FindGoodsState(ref goodsStateList, itemData.ID);                
                itemState.tag_unlock = true;
                string jsonData = JsonUtility.ToJson(goodsStateList);
                localSelfJsonData.goodsState = jsonData;
                PlayerPrfsTools.Instance.SaveUserData(localSelfJsonData);
                
                break;
            }
        }
    }


    #endregion

    #region 产业类

    private void UnlockIndustry(IndustryName name) {
        // Sets tag_show on the first matching industry only; with no match every entry stays as it
        // was.
        foreach(IndustryData industryData in GameDataController.IndustryDatas) {

            if (industryData.m_IndustryName == name) {
                industryData.tag_show = true;
                break;
            }
        }
    }

    #endregion

    #region 购买类

    private void UnlockCar(int ID) {
        // Car and house unlocks search by ID and stop at the first match, and only the display
        // flag changes.
        foreach(Payment_Car_Data carData in GameDataController.Payment_Car_Datas) {

            if (carData.ID == ID) {
                carData.tag_show = true;
                break;
            }
        }
    }    

    private void UnlockHouse(int ID) {
        foreach(Payment_DwellingHouse_Data houseData in GameDataController.Payment_DwellingHouse_Datas){

            if(houseData.ID == ID) {
                houseData.tag_show = true;
                break;
            }
        }
    }

    #endregion

    #region 招聘类

    private void UnlockFere(int ID) {
        // Looks the recruit up directly by ID instead of searching, so the ID must already be a
        // key of that collection; clearing the flag releases the recruit from family influence.
        GameDataController.Appointment_Persons_Datas[ID].tag_BelongFamilyInfluence = false;
    }

    #endregion

    #region 公司

    private void UnlockCreateMoreCompany(int count) {

        // The allowance only grows: starting from 1, a call with 2 sets it to 2, and a later call
        // with 1 leaves it at 2.
        if (count > allowCreateCompanyCount) {
            allowCreateCompanyCount = count;
        }

        // The controller's value is overwritten with this component's count on every call, so both
        // hold the same number after any unlock.
        GameDataController._instance.allowCreateCompanyCount = allowCreateCompanyCount;

    }

    private void UnlockCreateMoreBallTeam(int count) {

        // Same keep-the-larger rule as companies, applied to the ball team allowance.
        if (count > allowCreateBallTeamCount) {
            allowCreateBallTeamCount = count;
        }

        GameDataController._instance.allowCreateBallTeamCount = allowCreateBallTeamCount;
    }

    #endregion

}
