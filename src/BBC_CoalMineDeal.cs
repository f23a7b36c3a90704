/*
 * Fills a mine trade dialog: Init shows either the buy or the sale button and writes a localized
 * hint built from the mine's name and value. When the player's tag_turnCoalToPetroleum flag is
 * set, the petroleum name and petroleum text keys replace the coal ones. Prices are shown with
 * thousands grouping through the "{0:0,0}" format, so 1234567 reads 1,234,567. GetStringMoney is a
 * private helper that shortens a sum to a truncated number plus a localized unit.
 */
using UnityEngine;
using UnityEngine.UI;

public enum DealType
{
    buy,
    sale, reset, askconfirm, askconfirmAge70
}

public class BBC_CoalMineDeal : MonoBehaviour
{
    public Text HintText;
    public Button buyButton;
    public Button saleButton;
    private string hint_Str = string.Empty;

    /// <summary>
    /// Only buy and sale change the dialog; reset and both askconfirm values reach the default
    /// branch and leave the buttons and text as they were.
    /// </summary>
    public void Init(BBC_CoalMine t_CoalMine, DealType type)
    {
        string Coal_MoneyStr = string.Empty;
        string name_Str = string.Empty;

        switch (type)
        {
            case DealType.buy:
                buyButton.gameObject.SetActive(true);
                saleButton.gameObject.SetActive(false);

                name_Str = t_CoalMine.GetData().name;

                // A repeat purchase is priced at 1.5 times the current value, so a mine worth
                // 1,000,000 is offered at 1,500,000.
                if (t_CoalMine.GetIfHadBuy())
                {
                    Coal_MoneyStr = string.Format("{0:0,0}", System.Convert.ToInt64(t_CoalMine.GetData().coalMine_value * 1.5));
                    string text_str = "tx_code_hasbuyMine";
                    if (GameDataController._instance.m_Player.tag_turnCoalToPetroleum)
                    {
                        text_str = "tx_code_hasbuyPetroleum";
                        name_Str = t_CoalMine.GetData().petroleumName;
                    }

                    // Both buy texts receive the name as argument 0 and the price as argument 1.
                    hint_Str = string.Format(LanguageController.GetText(text_str), name_Str, Coal_MoneyStr);
                }
                else
                {
                    Coal_MoneyStr = string.Format("{0:0,0}", t_CoalMine.GetData().coalMine_value);

                    string name_text = name_Str;
                    if (GameDataController._instance.m_Player.tag_turnCoalToPetroleum)
                    {
                        name_text = t_CoalMine.GetData().petroleumName;
                    }

                    hint_Str = string.Format(LanguageController.GetText("tx_code_FirstbuyMine"), name_text, Coal_MoneyStr);
                }

                HintText.text = hint_Str;
                break;
            case DealType.sale:
                buyButton.gameObject.SetActive(false);
                saleButton.gameObject.SetActive(true);

                Coal_MoneyStr = string.Format("{0:0,0}", t_CoalMine.GetData().coalMine_value);

                name_Str = t_CoalMine.GetData().name;

                string name_text_2 = name_Str;
                if (GameDataController._instance.m_Player.tag_turnCoalToPetroleum)
                {
                    name_text_2 = t_CoalMine.GetData().petroleumName;
                }

                // The sale text receives its arguments in the other order: price first, then name.
                hint_Str = string.Format(LanguageController.GetText("tx_code_saleMine"), Coal_MoneyStr, name_text_2);

                HintText.text = hint_Str;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 转换成带单位的字符串
    /// </summary>
    /// <param name="money"></param>
    /// <returns></returns>
    private string GetStringMoney(long money)
    {
        string numStr = string.Empty;
        string danWei = string.Empty;

        // Thresholds are checked from the largest down and integer division drops the remainder,
        // so 250,000,000 gives "2" plus the tx_code_unitE text and 15,500 gives "1" plus
        // tx_code_unitW; sums under 10,000 return an empty string.
        if (money >= 100000000)
        {
            numStr = (int)(money / 100000000) + string.Empty;
            danWei = LanguageController.GetText("tx_code_unitE");
        }
        else if (money >= 10000000)
        {
            numStr = (int)(money / 10000000) + string.Empty;
            danWei = LanguageController.GetText("tx_code_unitT");
        }
        else if (money >= 1000000)
        {
            numStr = (int)(money / 1000000) + string.Empty;
            danWei = LanguageController.GetText("tx_code_unitM");
        }
        else if (money >= 10000)
        {
            numStr = (int)(money / 10000) + string.Empty;
            danWei = LanguageController.GetText("tx_code_unitW");
        }

        return numStr + danWei;
    }
}
