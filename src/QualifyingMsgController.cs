/*
 * Runs the season message panel: eight QualifyingMsgPerson rows in listPerson, seven generated
 * rivals plus the player, ranked by asset. Init builds the rows on its first call and re-rolls
 * them on later calls. The MatchRival coroutine then reveals the rows one by one before enabling
 * the OK button. QualifyingNextYear and OrderAndShow advance assets and re-rank, writing rankNum
 * into each row and reordering the UI siblings to match. CheckAllRetireAge decides whether the
 * season can close: it hides the panel when every row reports retired, otherwise it offers the
 * next-year button once and advances a year on later calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QualifyingMsgController : MonoBehaviour
{
    /// <summary>
    /// When set, the next QualifyingNextYear call only refreshes the player's asset, leaves the age
    /// and rivals unchanged, and clears the flag.
    /// </summary>
    [HideInInspector]
    public bool tag_keepAge = false;
    public Animator ani;
    public Text txAge;
    /// <summary>
    /// 该赛季内PK的对象
    /// </summary>
    private List<QualifyingMsgPerson> listPerson = new List<QualifyingMsgPerson>();
    /// <summary>
    /// 玩家自己
    /// </summary>
    private QualifyingMsgPerson playerPerson;
    public Transform tfContent;
    public GameObject objPersonPre;
    /// <summary>
    /// 下一年提示
    /// </summary>
    public Text txMsgTip;
    /// <summary>
    /// Shown in txAge. It restarts from GameDataController.year on every Init and goes up by one on
    /// each normal next-year step.
    /// </summary>
    private int QualifyingAge;
    public GameObject objLoading;
    public GameObject objBtnOk;
    public GameObject objBtnNextYear;
    /// <summary>
    /// False until the first Init instantiates the rows; later Init calls reuse them.
    /// </summary>
    private bool tag_init;
    /// <summary>
    /// Set by the first CheckAllRetireAge call that finds an active rival, and reset to false by
    /// Init.
    /// </summary>
    private bool tag_allowNextYearForRetire;
    public void Init()
    {
        // Init resets the panel to its loading state: the next-year and OK buttons are hidden
        // until MatchRival finishes.
        tag_allowNextYearForRetire = false;
        //藏下一年功能
        objBtnNextYear.SetActive(false);
        //重置赛季时，新赛季需要展示加载中动画
        objLoading.SetActive(true);
        objBtnOk.SetActive(false);
        
        QualifyingAge = GameDataController.year;
        txAge.text = QualifyingAge + "";
        if(!tag_init)
        {
            // The flag is set first. Existing children of tfContent are then destroyed before the
            // seven rivals and the player row are spawned; Unity defers the actual destruction to
            // the end of the frame.
            tag_init = true;
            //重置
            foreach (Transform child in tfContent) { Destroy(child.gameObject); }

            //新建7名对手，之后再添加玩家。每次重置赛季信息的时候都根据数据属性生成
            for (int i = 0; i < 7; i++)
            {
                // Rivals are initialised before the player row exists. Each one rolls a name and
                // coefficients and stays inactive until MatchRival shows it.
                GameObject obj = Instantiate<GameObject>(objPersonPre, tfContent);
                QualifyingMsgPerson p = obj.GetComponent<QualifyingMsgPerson>();
                p.Init();
                listPerson.Add(p);
            }
            //玩家也添加进去
            GameObject objPlayer = Instantiate<GameObject>(objPersonPre, tfContent);
            QualifyingMsgPerson playerPerson = objPlayer.GetComponent<QualifyingMsgPerson>();
            playerPerson.tag_isPlayer = true;
            playerPerson.Init();
            // The local variable shadows the field. The field is assigned only after the player
            // row's Init, in time for OrderAndShow to call playerPerson.UpdateAsset.
            this.playerPerson = playerPerson;
            listPerson.Add(playerPerson);
            OrderAndShow();
        }
        else
        {
            // Re-initialises every row by iterating a copy, because removing the player while
            // iterating listPerson itself would throw. The player is removed and appended, so it
            // sits last before OrderAndShow re-sorts.
            QualifyingMsgPerson playerPerson = null;
            //遍历的时候不能删除，否则出错
            List<QualifyingMsgPerson> tempList = new List<QualifyingMsgPerson>();
            foreach (QualifyingMsgPerson temp in listPerson)
            {
                tempList.Add(temp);
            }
            //创建新的人
            foreach (QualifyingMsgPerson temp in tempList)
            {
                temp.Init();
                if (temp.tag_isPlayer)
                {
                    playerPerson = temp;
                    listPerson.Remove(temp);
                }
            }
            listPerson.Add(playerPerson);
            OrderAndShow();
        }
        
        //初始化页面
        ///随机模拟资产,重置排名
        ///开始匹配(视觉效果)
        ///匹配成功
        StartCoroutine(MatchRival());
    }
    /// <summary>
    /// 初始化界面的匹配逻辑
    /// </summary>
    /// <returns></returns>
    IEnumerator MatchRival()
    {
        // The loading sound covers a fixed 1.3 s plus a random 0.1 to 0.3 s per row, so eight rows
        // take about 2.1 to 3.7 s before OK appears. Rows are revealed in the ranked order
        // OrderAndShow left them in.
        GameSoundController._instance.PlayQualifyingLvLoading(true);
        //匹配
        yield return new WaitForSeconds(1.3f);
        foreach (QualifyingMsgPerson temp in listPerson)
        {
            // Each row is activated before its own wait.
            temp.gameObject.SetActive(true);
            yield return new WaitForSeconds(Random.Range(0.1f,0.3f));
        }

        //匹配完成
        GameSoundController._instance.PlayQualifyingLvLoading(false);
        GameSoundController._instance.PlayAchievemtnShowSound();
        objLoading.SetActive(false);

        objBtnOk.SetActive(true);

    }

    /// <summary>
    /// 进入下一轮。
    /// </summary>
    public void QualifyingNextYear()
    {
        // The kept-age branch refreshes only the player row and stops at the first match.
        if(tag_keepAge)
        {
            tag_keepAge = false;

            foreach (QualifyingMsgPerson temp in listPerson)
            {
                //玩家身份，需要重新载入
                if (temp.tag_isPlayer)
                {
                    temp.UpdateAsset();
                    break;
                }
            }
        }
        else
        {
            // Normal step: the age advances and every row updates its asset, with rivals growing
            // and the player re-reading current money. OrderAndShow then re-ranks all rows.
            QualifyingAge++;
            txAge.text = QualifyingAge + "";

            foreach (QualifyingMsgPerson temp in listPerson)
            {
                temp.UpdateAsset();
            }
        }
        //对手重新排序
        OrderAndShow();
    }

    /// <summary>
    /// 根据身价进行排序
    /// </summary>
    private void OrderPersonByDESC()
    {
        //冒泡排序互换位置
        for (int i = 0; i < listPerson.Count - 1; i++)
        {
            // Bubble sort by asset, largest first. Equal assets are never swapped, so tied rows
            // keep their earlier order.
            for (int j = 0; j < listPerson.Count - 1 - i; j++)
            {
                if (listPerson[j].asset < listPerson[j + 1].asset)
                {
                    //交换位置
                    QualifyingMsgPerson temp = listPerson[j];
                    listPerson[j] = listPerson[j + 1];
                    listPerson[j + 1] = temp;
                }
            }
        }
    }

    /// <summary>
    /// 设置排名提示
    /// </summary>
    /// <param name="ranking"></param>
    public void SetPlayerRanking(int ranking)
    {
        // Rankings outside 1 to 8 leave msg empty, which clears the tip text.
        string msg = string.Empty;
        switch(ranking)
        {
            case 1:
                msg = LanguageController.GetText("tx_code_QualifyingCurRanking1");
                break;
            case 2:
                msg = LanguageController.GetText("tx_code_QualifyingCurRanking2");
                break;
            case 3:
                msg = LanguageController.GetText("tx_code_QualifyingCurRanking3");
                break;
            case 4:
                msg = LanguageController.GetText("tx_code_QualifyingCurRanking4");
                break;
            case 5:
                msg = LanguageController.GetText("tx_code_QualifyingCurRanking5");
                break;
            case 6:
                msg = LanguageController.GetText("tx_code_QualifyingCurRanking6");
                break;
            case 7:
                msg = LanguageController.GetText("tx_code_QualifyingCurRanking7");
                break;
            case 8:
                msg = LanguageController.GetText("tx_code_QualifyingCurRanking8");
                break;
        }
        txMsgTip.text = msg;
    }

    /// <summary>
    /// 根据身价排序
    /// </summary>
    public void OrderAndShow()
    {
        // Refreshes the player's asset, sorts, then walks from last to first, setting rankNum to
        // index + 1 and moving each row to sibling index 0. The top-ranked row moves last and so
        // ends up first in the UI.
        playerPerson.UpdateAsset();
        OrderPersonByDESC();
        //对手重新排序
        for (int i = listPerson.Count - 1; i >= 0; i--)
        {
            listPerson[i].rankNum = i + 1;
            listPerson[i].UpdateMsg();

            listPerson[i].gameObject.transform.SetSiblingIndex(0);
        }
    }

    /// <summary>
    /// 重排,游戏结束没跑完全局玩家排名为最后
    /// </summary>
    public void OrderAndShowNoFullGame()
    {
        // The player is pulled out of the list before sorting, so only the rivals are ranked among
        // themselves.
        playerPerson.UpdateAsset();

        QualifyingMsgPerson temp = null;
        for (int i = 0; i < listPerson.Count; i++)
        {
            if(listPerson[i].tag_isPlayer)
            {
                temp = listPerson[i];
                // The player's rankNum becomes the count of dicQualifyingRankingData, the last
                // place in that table.
                temp.rankNum = GameDataController.dicQualifyingRankingData.Count;
                listPerson.Remove(listPerson[i]);
                break;
            }
        }

        // The remaining rivals are sorted and renumbered from 1 to their count.
        OrderPersonByDESC();

        //对手重新排序
        for (int i = listPerson.Count - 1; i >= 0; i--)  
        {
            listPerson[i].rankNum = i + 1;
            listPerson[i].UpdateMsg();

            listPerson[i].gameObject.transform.SetSiblingIndex(0);
        }
        // The player is appended back last, so later code that walks listPerson still finds it.
        listPerson.Add(temp);
    }

    /// <summary>
    /// 获得信息
    /// </summary>
    /// <returns></returns>
    public List<QualifyingMsgPerson> GetMsgPersons()
    {
        return listPerson;
    }

    public QualifyingMsgPerson GetPlayerPerson()
    {
        return playerPerson;
    }

    /// <summary>
    /// 检查所有的是否都退休
    /// </summary>
    public bool CheckAllRetireAge()
    {
        // The player row is refreshed first so its asset and rank text are current before the
        // retirement scan.
        bool allRetire = true;

        //先根据实际游戏数据刷新1次玩家生涯信息，避免第一遍遍历时玩家生涯信息并非最新的
        foreach (QualifyingMsgPerson temp in listPerson)
        {
            if (temp.tag_isPlayer)
            {
                temp.UpdateAsset();
                temp.UpdateMsg();
            }
        }

        // CheckRetire is true for the player, so only rivals decide. The scan stops at the first
        // rival still active.
        foreach (QualifyingMsgPerson temp in listPerson)
        {
            bool retire = temp.CheckRetire();
            if (!retire)
            {
                allRetire = false;
                break;
            }
        }

        if (!allRetire)
        {
            // The first call that finds an active rival opens the panel with the next-year button
            // in place of OK. Any later call while rivals remain advances a year directly.
            if(!tag_allowNextYearForRetire)
            {
                tag_allowNextYearForRetire = true;
                ShowMsg();
                objBtnNextYear.SetActive(true);
                objBtnOk.SetActive(false);
            }
            else
            {
                //迫不得已允许继续下一轮的情况
                QualifyingNextYear();
            }
        }
        else
        {
            // When every row is retired the panel is deactivated and true is returned.
            gameObject.SetActive(false);
        }
        return allRetire;
    }

    public void HidePerson()
    {
        foreach(QualifyingMsgPerson temp in listPerson)
        {
            temp.gameObject.SetActive(false);
        }
    }

    public void ShowMsg_Default()
    {
        gameObject.SetActive(true);
        ani.Play("QualifyingMsg_Default");
    }

    public void ShowMsg()
    {
        gameObject.SetActive(true);
        GameSoundController._instance.PlayOnClickButtonSound();
        ani.Play("QualifyingMsg_Open");
    }

    public void HideMsg()
    {
        GameSoundController._instance.PlayOnClickButtonSound();
        ani.Play("QualifyingMsg_Close");
    }
}
