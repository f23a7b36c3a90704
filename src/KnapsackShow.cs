/*
 * Draws one inventory page from the controller dictionary chosen by kp: one row per catalog ID,
 * showing the first copy's icon and name and the number of copies. On the first show after a
 * reset, it destroys the existing rows and rebuilds the ones it owns. Later shows create rows only
 * for groups that have none and refresh the rest. Each row's button opens the controller's sale
 * panel for that group.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KnapsackShow : MonoBehaviour
{
    [Header("需要获取的背包物品类型")]
    public Knapsack_Payment kp;
    Player m_Player;
    public Transform tfContent;
    public GameObject knapsackMsgPre;
    public Text txNoOne;

    /// <summary>
    /// Fetched only on the first refresh after a reset; it stays valid because the controller
    /// clears its dictionaries rather than replacing them.
    /// </summary>
    Dictionary<int, List<IKnapsack_Payment>> dicTemp;

    /// <summary>
    /// True until the first refresh; ResetData sets it again to force a full rebuild.
    /// </summary>
    [HideInInspector]
    public bool tag_First = true;
    private void Awake()
    {
        // Requires an object tagged Player that has a Player component.
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    private void OnEnable()
    {
        // Rows are refreshed every time the page is shown, so purchases made elsewhere appear.
        SetMsg();
    }

    public void SetMsg()
    {
        if (tag_First)
        {
            tag_First = false;
            dicTemp = m_Player.knapsackController.GetKnapsackDictionary(kp.ToString());
            //先清理前物品，全量刷新怎么都会破坏动画的连续性
            foreach (Transform item in tfContent)
            {
                // Destroy takes effect at the end of the frame, so these rows still exist while
                // the loop below runs.
                Destroy(item.gameObject);
            }

            if (dicTemp.Count > 0)
            {
                txNoOne.gameObject.SetActive(false);//显示的ui物品购买优先级
                foreach (var item in dicTemp.Values)
                {
                    // A group whose first copy has no objBtn has no row yet; a row of this show
                    // is being destroyed above, so it gets a new one too.
                    if (item[0].objBtn == null || item[0].ks == this)
                    {
                        GameObject tempObj = Instantiate(knapsackMsgPre, tfContent);

                        item[0].m_Knapsack_PaymentItem_Pre = tempObj.GetComponent<Knapsack_PaymentItem_Pre>();
                        item[0].m_Knapsack_PaymentItem_Pre.listItem = item;
                        item[0].objBtn = item[0].m_Knapsack_PaymentItem_Pre.btn;
                        // The lambda captures this group's list, so the row always offers whatever
                        // copy is last in the list at click time.
                        item[0].m_Knapsack_PaymentItem_Pre.btn.onClick.AddListener(() =>
                        {
                            m_Player.knapsackController.SetShowSaleMsg(dicTemp, item);
                        });
                        // Stored so that the sale flow knows which show to redraw.
                        item[0].ks = this;

                        item[0].m_Knapsack_PaymentItem_Pre.UpdateUI();
                    }
                    else
                    {
                        // A row drawn by another show is only updated here; its object stays under
                        // that show's content.
                        item[0].m_Knapsack_PaymentItem_Pre.UpdateUI();
                    }
                }
            }
            else
            {
                txNoOne.gameObject.SetActive(true);
            }
        }
        else
        {
            if (dicTemp.Count > 0)
            {
                txNoOne.gameObject.SetActive(false);//显示的ui物品购买优先级
                foreach (var item in dicTemp.Values)
                {
                    // A sale that destroys a row also removes its key, so only newly bought
                    // groups, whose objBtn is still null, get a row here.
                    if (item[0].objBtn == null)
                    {
                        GameObject tempObj = Instantiate(knapsackMsgPre, tfContent);

                        item[0].m_Knapsack_PaymentItem_Pre = tempObj.GetComponent<Knapsack_PaymentItem_Pre>();
                        item[0].m_Knapsack_PaymentItem_Pre.listItem = item;
                        item[0].objBtn = item[0].m_Knapsack_PaymentItem_Pre.btn;
                        item[0].m_Knapsack_PaymentItem_Pre.btn.onClick.AddListener(() =>
                        {
                            m_Player.knapsackController.SetShowSaleMsg(dicTemp, item);
                        });
                        item[0].ks = this;

                        item[0].m_Knapsack_PaymentItem_Pre.UpdateUI();
                    }
                    else
                    {
                        item[0].m_Knapsack_PaymentItem_Pre.UpdateUI();
                    }
                }
            }
            else
            {
                txNoOne.gameObject.SetActive(true);
            }
        }
    }

    //软性重置，下次显示时重新获取并全量刷新
    public void ResetData()
    {
        tag_First = true;
    }
}
