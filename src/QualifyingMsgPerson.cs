/*
 * One row of the season panel, either a generated rival or the player. For a rival, Init rolls a
 * name and a province; ImportCoefficient then sets growth coefficients, retirement age and
 * starting asset from the rival character picked by the controller's curLv.ID. For the player,
 * Init reads the saved name, a place trimmed from the IP location text, the player's year_Max and
 * current money. UpdateAsset advances one year: a rival's asset grows by a randomly drawn rate
 * until it passes retirement, and the player's asset is re-read. UpdateMsg writes rank and asset
 * to the texts, and CheckRetire reports whether the row counts as retired.
 */
using UnityEngine;
using UnityEngine.UI;

public class QualifyingMsgPerson : MonoBehaviour
{
    //名次
    [HideInInspector]
    public int rankNum = 0;
    public Image bg;
    public Text txRank;
    public Text txName;
    public Text txProvince;
    public Text txRetiredYear;
    public Text txAsset;
    /// <summary>
    /// This field hides the inherited Object.name, so assigning it does not rename the GameObject.
    /// </summary>
    [HideInInspector]
    public string name = string.Empty;
    [HideInInspector]
    public string province = string.Empty;
    /// <summary>
    /// 当前资产
    /// </summary>
    [HideInInspector]
    public long asset = 0;
    /// <summary>
    /// 是否是玩家
    /// </summary>
    [HideInInspector]
    public bool tag_isPlayer = false;

    public Animator ani;

    //每个人的加速系数
    private QualifyingRivalCharacter character;
    /// <summary>
    /// Becomes true once a rival's asset reaches AddExRushValueStandard; exRushValue is then added
    /// to rushValue a single time.
    /// </summary>
    private bool tag_addExRushValue = false;
    /// <summary>
    /// A percent threshold: UpdateAsset compares it with an integer roll from 1 to 99 to choose the
    /// rush income table over the keep table.
    /// </summary>
    private float rushValue;
    private float exRushValue;
    private double incomeRate;
    /// <summary>
    /// curAge starts at GameDataController.year for every row. retiredAge is rolled for rivals and
    /// taken from year_Max for the player.
    /// </summary>
    private int curAge;
    private int retiredAge;
    public void Init()
    {
       // Rivals get a transparent background; the player branch instead sets all texts to white.
       if(!tag_isPlayer)
        {
            bg.color = new Color(0,0,0,0);
            tag_addExRushValue = false;
            //属性导入
            //导入姓和名，省份
            int randomChange = Random.Range(0, GameDataController.QualifyingPersonLastName_Data.Count);
            string tempLastName = GameDataController.QualifyingPersonLastName_Data[randomChange];
            randomChange = Random.Range(0, GameDataController.QualifyingPersonFirstName_Data.Count);
            string tempFirstName = GameDataController.QualifyingPersonFirstName_Data[randomChange];
            randomChange = Random.Range(0, GameDataController.QualifyingProvinceName_Data.Count);
            string tempProvince = GameDataController.QualifyingProvinceName_Data[randomChange];

            // The name is concatenated last name first.
            name = tempLastName + tempFirstName;
            province = tempProvince;
            //导入人物系数
            ImportCoefficient();
        }
        else
        {
            txAsset.color = Color.white;
            txRank.color = Color.white;
            txName.color = Color.white;
            txProvince.color = Color.white;
            txRetiredYear.color = Color.white;

            LocalSelfJsonData data = PlayerPrfsTools.PlayData;     
            name = data.name;

            //截取定位数据(根据地级市截取)
            if (LocationByIP.currentLocation == string.Empty)
            {
                // An empty location falls back to the localized text for an unknown place.
                province = string.Format(LanguageController.GetText("tx_code_QualifyingUnknowProvince"));
            }
            else
            {
                // If the text contains the tx_code_QualifyingShi string it is split on that,
                // otherwise on the tx_code_QualifyingSheng string, keeping the first non-empty
                // piece. If it contains only the tx_code_QualifyingQu string, its first two
                // characters are kept; otherwise the whole text is used.
                string locationMsg = LocationByIP.currentLocation;
                string[] strs = new string[2];
                string shi = LanguageController.GetText("tx_code_QualifyingShi");
                string sheng= LanguageController.GetText("tx_code_QualifyingSheng");
                string qu = LanguageController.GetText("tx_code_QualifyingQu");
                if (locationMsg.Contains(shi))
                {
                    strs = locationMsg.Split(new string[] { shi }, System.StringSplitOptions.RemoveEmptyEntries);
                }
                else if (locationMsg.Contains(sheng))
                {
                    strs = locationMsg.Split(new string[] { sheng }, System.StringSplitOptions.RemoveEmptyEntries);
                }
                else if (locationMsg.Contains(qu))
                {
                    strs[0] = locationMsg.Substring(0, 2);
                }
                else
                {
                    strs[0] = locationMsg;
                }
                province = strs[0];
            }

            //这里的退役年份是按游戏结束年份起算的
            retiredAge = GameDataController._instance.m_Player.year_Max;
            asset = GameDataController._instance.m_Player.GetTotalMoney();
        }
        curAge = GameDataController.year;
        //每次都要刷新下数据
        txName.text = name;
        txRetiredYear.text = retiredAge + "";
        txProvince.text = province;
        // Every row starts hidden; the message controller's MatchRival activates it.
        gameObject.SetActive(false);

    }

    /// <summary>
    /// 导入每个人的增益系数和过快退休年份
    /// </summary>
    public void ImportCoefficient()
    {
        // The character is chosen by the current small level's ID, so this needs
        // QualifyingController.Init to have set curLv and bound the income records.
        character = GameDataController.dicRivalCharacter[GameDataController._instance.m_QualifyingController.curLv.ID];
        rushValue = Random.Range(character.rushMin, character.rushMax);
        exRushValue = Random.Range(character.exRushMin, character.exRushMax);
        // The +1 makes retiredMax and initMoneyMax reachable, because integer Random.Range
        // excludes its maximum.
        retiredAge = Random.Range(character.retiredMin,character.retiredMax+1);
        int changeMoney = Random.Range(character.initMoneyMin, character.initMoneyMax + 1);

        long lvMoney = 0;
        LocalSelfJsonData data = PlayerPrfsTools.PlayData;
        // Flat bonus by saved big level: 100000 for Qingtong or Baiyin, 10000 for Huangjin or
        // Bojin, 5000 for the top three, and 0 otherwise. For example, changeMoney 30 with
        // coefficient 1000 at Baiyin gives 30000 + 100000 = 130000.
        if(data.m_CurQualifyingMsg.bigLv==Qualifying_BigLevel.Qingtong||data.m_CurQualifyingMsg.bigLv==Qualifying_BigLevel.Baiyin)
        {
            lvMoney = 100000;
        }
        else if (data.m_CurQualifyingMsg.bigLv == Qualifying_BigLevel.Huangjin||data.m_CurQualifyingMsg.bigLv==Qualifying_BigLevel.Bojin)
        {
            lvMoney = 10000;
        }
        else if (data.m_CurQualifyingMsg.bigLv == Qualifying_BigLevel.Zuanshi || data.m_CurQualifyingMsg.bigLv == Qualifying_BigLevel.Zongshi||data.m_CurQualifyingMsg.bigLv==Qualifying_BigLevel.Wangzhe)
        {
            lvMoney = 5000;
        }
        asset = changeMoney * character.initMoneyCoefficient+lvMoney;
    }

    /// <summary>
    /// 资产变化
    /// </summary>
    public void UpdateAsset()
    {
        // The old value is kept so the change animation plays only when the asset actually moved.
        long tempAsset = asset;

        if (!tag_isPlayer)
        {
            // Age advances before the check. With retiredAge 5, growth still happens at curAge 5
            // and stops from 6, while CheckRetire, using >=, already counts 5 as retired.
            curAge++;
            //超过预计退休年份就不再增加资产
            if (curAge > retiredAge)
            {
                return;
            }

            if(!tag_addExRushValue&&asset>=GameDataController._instance.AddExRushValueStandard)    
            {
                tag_addExRushValue = true;
                rushValue += exRushValue;
            }
            // Integer Random.Range(1, 100) gives 1 to 99. With rushValue 30, rolls 1 to 29 pick
            // the rush data.
            float rateRandom = Random.Range(1, 100);
            QualifyingRivalIncomeRate incomeData=null;
            if (rateRandom < rushValue)
            {
                incomeData = character.rushIncomeData;
            }
            else
            {
                incomeData = character.keepIncomeData;
            }

            float minValue = 0;
            float maxValue = 0;
            // A second roll picks a band by comparing with rate1, rate2 and rate3 in turn,
            // treating them as cumulative. For example, with 40, 80 and 100: rolls 1 to 39 give
            // band 1, 40 to 79 band 2, and 80 to 99 band 3.
            float newRateRandom = Random.Range(1, 100);
            if (newRateRandom < incomeData.rate1)
            {
                minValue = incomeData.incomeRateMin_rate1;
                maxValue = incomeData.incomeRateMax_rate1;
            }
            else if (newRateRandom < incomeData.rate2)
            {
                minValue = incomeData.incomeRateMin_rate2;
                maxValue = incomeData.incomeRateMax_rate2;
            }
            else if (newRateRandom < incomeData.rate3)
            {
                minValue = incomeData.incomeRateMin_rate3;
                maxValue = incomeData.incomeRateMax_rate3;
            }
            else
            {
                // On this path both bounds stay 0, so the drawn rate is 0 and the asset is
                // unchanged.
                Debug.Log("概率超出界限，请查数据表QualifyingRivalIncomeRate_data的区间概率是否把100覆盖完全，问题ID" + incomeData.ID);
            }
            incomeRate = System.Convert.ToDouble(Random.Range(minValue, maxValue));
            // Growth is multiplicative: asset 100000 with rate 0.05 becomes 105000, and a negative
            // rate shrinks it. Convert.ToInt64 rounds to the nearest integer, with ties going to
            // even.
            asset = System.Convert.ToInt64(asset * (1 + incomeRate));
        }
        else
        {
            // The player's asset simply mirrors current money each year.
            asset = GameDataController._instance.m_Player.GetTotalMoney();
        }

        //播放资金变化动画
        if (tempAsset != asset&&GameDataController._instance.m_QualifyingController.m_QualifyingMsgController.gameObject.activeSelf)
        {
            // The change animation plays only while the message panel is active.
            ani.Play("MoneyChange");
        }
    }

    /// <summary>
    /// The asset is shown with group separators using culture-dependent "N0" formatting. For the
    /// player, the rank also sets the panel's tip text and the retired year is re-read from
    /// year_Max.
    /// </summary>
    public void UpdateMsg()
    {
        txRank.text = rankNum + "";
        txAsset.text = asset.ToString("N0");
        if (tag_isPlayer)
        {
            GameDataController._instance.m_QualifyingController.m_QualifyingMsgController.SetPlayerRanking(rankNum);
            txRetiredYear.text = GameDataController._instance.m_Player.year_Max + "";
        }
    }

    /// <summary>
    /// 检查是否是退休年龄
    /// </summary>
    /// <returns></returns>
    public bool CheckRetire()
    {
        // The player always counts as retired, so only rivals can hold the season open. A rival
        // counts once curAge reaches retiredAge.
        bool retire = false;
        if(tag_isPlayer)
        {
            retire = true;
        }
        else
        {
            if(curAge>=retiredAge)
            {
                retire = true;
            }
        }
        return retire;
    }
}
