/*
 * Drives one round of the reunion shrinking-ring screen, where this component's own transform is
 * the moving point. On enable it resets the ring, places the ring centre, the point and the target
 * at random, and derives the speeds and survivor rates. Each frame, Update moves the point toward
 * the target, or on the last ring or the outer-rank path a short way toward the ring centre, and
 * counts the survivor number down from 100 toward the player's ranking.
 * ClassmatesReunionTriggerEvent shares state with it by moving objRunTarget and writing speed,
 * eachSurvivorInterval, curSurvivorInterval and tag_LastCircle after each shrink. When the run
 * ends, ShowRankMsg fills in the result, and OnDisable clears the flags for the next round.
 */
using LitJson;
using System;
using UnityEngine;
using UnityEngine.UI;

//-----0408同学会逻辑偏移，点击探索
public class ClassmatesReunionPointRun : MonoBehaviour
{
    public Player m_Player;
    public ClassmatesReunionController m_ClassmatesReunionController;

    /// <summary>
    /// Background area. Its rect size sets every random-placement bound computed in Awake, and
    /// CheckRunTargetPointArea briefly parents objRunTarget to it to measure the target in its
    /// frame.
    /// </summary>
    public RectTransform rtBg;
    public RectTransform rtRunPoint;

    /// <summary>
    /// Ring centre. objRunTarget is parented under it during placement, and the point's start
    /// distance and the outer-rank path are measured from it.
    /// </summary>
    public Transform tfCircleCenterPoint;
    /// <summary>
    /// Its distance from tfCircleCenterPoint is taken as the ring radius when the outer-rank travel
    /// distance is computed.
    /// </summary>
    public Transform radiusPos;

    public GameObject objRunTarget;

    public RectTransform rfCircle;
    public GameObject objRun;
    public GameObject objLastGoal_Pre;

    public Text txContentCompare;
    public Text txContentResult;
    public Text txSurvivor;
    public Text txMidContent;
    public GameObject objTxMidContent;
    public float curTime;
    /// <summary>
    /// World units per second for the point. It is set so the distance to the target is covered in
    /// descaleTime seconds, here in OnEnable and again by the trigger script after each shrink.
    /// </summary>
    public float speed;

    public ClassmatesReunionTriggerEvent m_ClassmatesReunionTriggerEvent;
    public CircleCollider2D cc;

    public Text txContourLine;
    public Button btnClose;

    /// <summary>
    /// Distance already moved toward the centre on the last ring for ranks above 5. The run ends
    /// once it reaches lastDist.
    /// </summary>
    [HideInInspector] public float curLastDist;
    /// <summary>
    /// Seconds each leg of movement should take. Speeds and survivor rates are divided by it.
    /// </summary>
    [HideInInspector] public float descaleTime = 5.0f;
    /// <summary>
    /// Starting diameter of the ring in UI units. Half of it becomes the collider radius and the
    /// trigger script's maxRadius.
    /// </summary>
    [HideInInspector] public float initRadius = 666.0f;
    [HideInInspector] public float lastDist = 3.0f;
    /// <summary>
    /// With lastDist 3 and 10 units per second, the final nudge for ranks above 5 lasts 0.3 s. The
    /// trigger script uses that time to size the last survivor drop rate.
    /// </summary>
    [HideInInspector] public float speed_CurLastDist = 10.0f;
    /// <summary>
    /// Displayed survivor count. It starts at 100, is lowered every moving frame, and is shown
    /// rounded by Convert.ToInt32.
    /// </summary>
    [HideInInspector] public float curSurvivor = 100;
    /// <summary>
    /// Set when the run has finished. It stops all movement in Update until OnDisable clears it.
    /// </summary>
    private bool tag_RunOver;

    //在区域内随机出现的范围
    private int circleJump_X_Min, circleJump_X_Max;
    private int circleJump_Y_Min, circleJump_Y_Max;
    private int runPointJump_X_Min, runPointJump_X_Max;
    private int runPointJump_Y_Min, runPointJump_Y_Max;
    private int runTargetJump_X_Min, runTargetJump_X_Max;
    private int runTargetJump_Y_Min, runTargetJump_Y_Max;
    private int rollRunPointRadius_Min, rollRunPointRadius_Max;

    /// <summary>
    /// Set by the trigger script on its final shrink. It switches Update to the end-of-run
    /// branches.
    /// </summary>
    [HideInInspector] public bool tag_LastCircle;
    /// <summary>
    /// Survivors to remove per leg: the drop from 100 to the ranking, split evenly over the shrinks
    /// plus the first leg.
    /// </summary>
    [HideInInspector] public float avgSurvivorInterval;
    /// <summary>
    /// Survivors removed per second during the current leg. The trigger script rewrites it after
    /// each shrink.
    /// </summary>
    [HideInInspector] public float eachSurvivorInterval;
    /// <summary>
    /// Survivors still to remove in the current leg. The trigger script carries any leftover into
    /// the next leg's rate.
    /// </summary>
    [HideInInspector] public float curSurvivorInterval;

    /// <summary>
    /// Selects the outer-rank path, in which the point only moves inward to just inside the ring
    /// edge. OnEnable reads it, so it must be set before the component is enabled; OnDisable clears
    /// it.
    /// </summary>
    [HideInInspector] public bool tag_outOf85;
    [HideInInspector] public float speed_outOf85;
    [HideInInspector] public float dist_outOf85;
    [HideInInspector] public float curDist_outOf85;

    /// <summary>
    /// Computes the placement bounds once, from the background size, centred on the background's
    /// middle. Example for a 1000×800 background: the ring centre stays within ±325 by ±260 and the
    /// target within ±450 by ±360.
    /// </summary>
    private void Awake()
    {
        //---动态设置坐标取值范围
        float _Width = rtBg.rect.width;
        float _Height = rtBg.rect.height;
        //默认区域内随机跳转范围
        circleJump_X_Max = Convert.ToInt32(_Width * 0.5 * 0.65);
        circleJump_X_Min = Convert.ToInt32(-_Width * 0.5 * 0.65);
        circleJump_Y_Max = Convert.ToInt32(_Height * 0.5 * 0.65);
        circleJump_Y_Min = Convert.ToInt32(-_Height * 0.5 * 0.65);

        //小圆生成的定位范围
        runPointJump_X_Max = Convert.ToInt32((_Width * 0.5) - (rtRunPoint.rect.width / 2));
        // Keeps the point's whole rect inside the background: half the background size minus half
        // the point's size, on each side.
        runPointJump_X_Min = Convert.ToInt32((-_Width * 0.5) + (rtRunPoint.rect.width / 2));
        runPointJump_Y_Max = Convert.ToInt32((_Height * 0.5) - (rtRunPoint.rect.height / 2));
        runPointJump_Y_Min = Convert.ToInt32((-_Height * 0.5) + (rtRunPoint.rect.height / 2));

        //目标点的跳转区域
        runTargetJump_X_Max = Convert.ToInt32(_Width * 0.5 * 0.9);
        runTargetJump_X_Min = Convert.ToInt32(-_Width * 0.5 * 0.9);
        runTargetJump_Y_Max = Convert.ToInt32(_Height * 0.5 * 0.9);
        runTargetJump_Y_Min = Convert.ToInt32(-_Height * 0.5 * 0.9);

        //小圆生成位置限定在Rt内
        float _EdgeDist = Mathf.Sqrt(Mathf.Pow(_Width / 2, 2) + Mathf.Pow(_Height / 2, 2));
        // Half the background diagonal less 15. For a 1000×800 background, sqrt(500²+400²)−15 ≈
        // 625. OnEnable places the point this far from the ring centre.
        rollRunPointRadius_Max = Convert.ToInt32(_EdgeDist - 15);

        float _RTWidth = rfCircle.rect.width;
        // Half the ring's width plus 25.
        rollRunPointRadius_Min = Convert.ToInt32(_RTWidth * 0.5 + 25);


        // Splits the radius into five equal bands: with initRadius 666, maxRadius is 333 and
        // avgRadius 66.6. The trigger script sizes each shrink from these.
        m_ClassmatesReunionTriggerEvent.maxRadius = initRadius / 2;
        m_ClassmatesReunionTriggerEvent.avgRadius = m_ClassmatesReunionTriggerEvent.maxRadius / 5;
    }

    /// <summary>
    /// Sets up a fresh round: ring size and texts, survivor rates, random ring, point and target
    /// positions, then speeds. The controller's curType, curRanking and shrink count must already
    /// be set when this runs.
    /// </summary>
    private void OnEnable()
    {
        //---同学会描述
        rfCircle.GetComponent<RectTransform>().sizeDelta = new Vector2(initRadius, initRadius);
        // Closing stays disabled until one of the finishing branches in Update enables it.
        btnClose.enabled = false;
        objTxMidContent.SetActive(false);

        //---同学会描述内容
        ClassmatesReunionTypeData _Type = m_ClassmatesReunionController.curType;
        txContentCompare.text = string.Format(LanguageController.GetText("tx_code_TitleClass"), _Type.name);
        txContentResult.text = LanguageController.GetText("tx_code_NoClass");

        txSurvivor.text = LanguageController.GetText("tx_code_Survivor") + " " + 100;
        curSurvivor = 100;
        // Example: rank 20 with 4 shrinks gives (100−20)/5 = 16 survivors per leg, and 16/5 = 3.2
        // per second, since each leg lasts descaleTime.
        avgSurvivorInterval = ((100f - m_ClassmatesReunionController.curRanking) / (m_ClassmatesReunionController.GetAllDescaleTimes() + 1));
        eachSurvivorInterval = avgSurvivorInterval / descaleTime;
        curSurvivorInterval = eachSurvivorInterval;

        // Rank 1 also writes a record line to the player with the year, type name and rank.
        if (m_ClassmatesReunionController.curRanking == 1)
        {
            m_Player.addPlayerRecord(string.Format(LanguageController.GetText("tx_code_ClassFirstRecord"), GameDataController.year, m_ClassmatesReunionController.curType.name, m_ClassmatesReunionController.curRanking));
        }

        txContourLine.text = m_ClassmatesReunionController.GetContourLineValue();

        //---设置区域半径
        m_ClassmatesReunionTriggerEvent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(initRadius, initRadius);
        // The collider radius is half the diameter given to sizeDelta above, so the trigger area
        // matches the drawn ring.
        cc.radius = initRadius / 2;
        //设置区域运动范围
        int _CircleX = UnityEngine.Random.Range(circleJump_X_Min, circleJump_X_Max);
        int _CircleY = UnityEngine.Random.Range(circleJump_Y_Min, circleJump_Y_Max);
        // 确保小红点不能在大圆区域外
        tfCircleCenterPoint.localPosition = new Vector3(_CircleX, _CircleY, 0);
        // Retries until the point falls inside its box. If no direction can satisfy the box, this
        // loop never returns.
        while (true)
        {
            //设置小红点生成区域 
            Vector2 newTwo = UnityEngine.Random.insideUnitCircle * rollRunPointRadius_Min;
            // Only the direction of the random vector is kept. The length min + (max − min) equals
            // rollRunPointRadius_Max, so the point sits that far from the ring centre (about 625
            // in the example above).
            Vector2 newCircle = newTwo.normalized * (rollRunPointRadius_Min + (rollRunPointRadius_Max - rollRunPointRadius_Min));
            Vector3 newPos = new Vector3(newCircle.x, newCircle.y, 0);
            var uiPos = newPos + tfCircleCenterPoint.localPosition;

            // 设置小红点位置
            transform.localPosition = uiPos;

            if (CheckArea())
            {
                break;
            }
        }

        //---设置目标点区域
        objRunTarget.transform.parent = tfCircleCenterPoint;
        // The target is now a child of the ring centre, so the local position set below is an
        // offset from that centre.
        float _RTWidth = rfCircle.rect.width * 0.5f;
        float _AvgRadius = _RTWidth / 5;
        float _MaxRadius = _AvgRadius * (m_ClassmatesReunionTriggerEvent.allDescaleTimes + 1) - 10;
        float _MinRadius = _MaxRadius - _AvgRadius + 15;
        while (true)
        {
            Vector2 newTwo = UnityEngine.Random.insideUnitCircle * _RTWidth;
            // Example with a 666-wide ring and 4 shrinks: band 66.6, _MaxRadius 66.6×5−10 = 323,
            // _MinRadius 323−66.6+15 = 271.4. The target therefore sits 271.4−51.6 = 219.8 from
            // the centre, in a random direction.
            Vector2 newCircle = newTwo.normalized * (_MinRadius - (_MaxRadius - _MinRadius));
            Vector3 newPos = new Vector3(newCircle.x, newCircle.y, 0);

            objRunTarget.transform.localPosition = newPos;

            // The check reparents the target to the background and back, so its bounds are tested
            // in background coordinates.
            if (CheckRunTargetPointArea())
            {
                break;
            }
        }

        //---设置小红点速度,总计消耗5秒时间
        float _RunDist = Vector3.Distance(transform.position, objRunTarget.transform.position);
        // World distance divided by descaleTime, so the first leg takes about 5 seconds at the
        // default.
        speed = _RunDist / descaleTime;

        //---设置超出85名初速度
        if (tag_outOf85 == true)
        {
            // Outer-rank path: the point only travels inward, to 15 units inside the ring edge.
            // Example: 400 from the centre with a 333 edge gives 400−333−15 = 52 units, covered
            // over descaleTime seconds.
            curDist_outOf85 = 0;
            float _DistVal = Vector3.Distance(radiusPos.transform.position, tfCircleCenterPoint.transform.position);
            float _DistVal_2 = Vector3.Distance(tfCircleCenterPoint.transform.position, transform.position);
            dist_outOf85 = (_DistVal_2 - _DistVal - 15);
            speed_outOf85 = (dist_outOf85) / descaleTime;
        }

        // ShowRankMsg stops this music when the result is shown.
        GameSoundController._instance.PlayClassmateReunionBgm();
    }

    /// <summary>
    /// Runs one of three movement modes per frame until tag_RunOver is set. Each moving frame
    /// lowers both the survivor count and the leg remainder by eachSurvivorInterval × deltaTime, so
    /// over a full leg the count falls by about one leg's share.
    /// </summary>
    private void Update()
    {
        if (tag_outOf85 == false && tag_RunOver == false)
        {
            if (tag_LastCircle == true)
            {
                // Ranks 1–5 end by reaching the target. Higher ranks end after a short move of
                // lastDist toward the ring centre.
                if (m_ClassmatesReunionController.curRanking <= 5)
                {
                    // Within 2 units the point snaps onto the target and the run finishes. The
                    // survivor text then shows the exact ranking instead of the rounded running
                    // count.
                    if (Vector3.Distance(objRunTarget.transform.position, transform.position) > 2)
                    {
                        curSurvivorInterval -= eachSurvivorInterval * Time.deltaTime;
                        curSurvivor -= eachSurvivorInterval * Time.deltaTime;
                        txSurvivor.text = LanguageController.GetText("tx_code_Survivor") + Convert.ToInt32(curSurvivor);
                        Vector3 _Dir = (objRunTarget.transform.position - transform.position).normalized;
                        transform.Translate(_Dir * speed * Time.deltaTime);
                    }
                    else
                    {
                        tag_RunOver = true;
                        transform.position = objRunTarget.transform.position;
                        txSurvivor.text = LanguageController.GetText("tx_code_Survivor") + m_ClassmatesReunionController.curRanking;
                        ShowRankMsg();
                        btnClose.enabled = true;
                    }
                }
                else
                {
                    // curLastDist grows by the same step the point moves, so the nudge stops after
                    // lastDist units.
                    if (curLastDist < lastDist)
                    {
                        curLastDist += speed_CurLastDist * Time.deltaTime;
                        Vector3 _Dir = (tfCircleCenterPoint.transform.position - transform.position).normalized;
                        transform.Translate(_Dir * speed_CurLastDist * Time.deltaTime);

                        curSurvivorInterval -= eachSurvivorInterval * Time.deltaTime;
                        curSurvivor -= eachSurvivorInterval * Time.deltaTime;
                        txSurvivor.text = LanguageController.GetText("tx_code_Survivor") + Convert.ToInt32(curSurvivor);
                    }
                    else
                    {
                        tag_RunOver = true;
                        txSurvivor.text = LanguageController.GetText("tx_code_Survivor") + m_ClassmatesReunionController.curRanking;
                        ShowRankMsg();
                        btnClose.enabled = true;
                    }
                }
            }
            else
            {
                // Between shrinks the point chases the target and then sits on it. The next shrink
                // from the trigger script moves the target and resets the speed.
                if (Vector3.Distance(objRunTarget.transform.position, transform.position) > 2)
                {
                    curSurvivorInterval -= eachSurvivorInterval * Time.deltaTime;
                    curSurvivor -= eachSurvivorInterval * Time.deltaTime;
                    txSurvivor.text = LanguageController.GetText("tx_code_Survivor") + Convert.ToInt32(curSurvivor);

                    Vector3 _Dir = (objRunTarget.transform.position - transform.position).normalized;
                    transform.Translate(_Dir * speed * Time.deltaTime);
                }
                else
                {
                    transform.position = objRunTarget.transform.position;
                }
            }
        }
        else if (tag_outOf85 == true && tag_RunOver == false)
        {
            // Same shape as the last-ring nudge, but over dist_outOf85 at speed_outOf85, ending
            // with the ranking shown.
            if (curDist_outOf85 < dist_outOf85)
            {
                curDist_outOf85 += speed_outOf85 * Time.deltaTime;
                Vector3 _Dir = (tfCircleCenterPoint.transform.position - transform.position).normalized;
                transform.Translate(_Dir * speed_outOf85 * Time.deltaTime);

                curSurvivorInterval -= eachSurvivorInterval * Time.deltaTime;
                curSurvivor -= eachSurvivorInterval * Time.deltaTime;

                txSurvivor.text = LanguageController.GetText("tx_code_Survivor") + Convert.ToInt32(curSurvivor);
            }
            else
            {
                tag_RunOver = true;
                txSurvivor.text = LanguageController.GetText("tx_code_Survivor") + m_ClassmatesReunionController.curRanking;
                ShowRankMsg();
                btnClose.enabled = true;
            }
        }
    }

    /// <summary>
    /// 时间到达目标时产生原地表现
    /// </summary>
    private void AddPoint()
    {
        GameObject _Ins = Instantiate(objLastGoal_Pre, objRun.transform);
        _Ins.transform.position = tfCircleCenterPoint.transform.position;
    }

    /// <summary>
    /// Fills the result panel from curRanking: stops the music, builds the criterion label and the
    /// title, grants reputation, then shows the middle text.
    /// </summary>
    private void ShowRankMsg()
    {
        ClassmatesReunionTypeData _Type = m_ClassmatesReunionController.curType;
        GameSoundController._instance.StopClassmateReunionBgm();

        txContentResult.text = string.Format(LanguageController.GetText("tx_code_resultNoClass"), m_ClassmatesReunionController.curRanking);

        //---第一名音效
        if (m_ClassmatesReunionController.curRanking == 1)
        {
            GameSoundController._instance.PlayClassmateReunionGetFirst();
        }

        //获奖结算条件
        string _BestSortInfo = string.Empty;
        // None leaves the label empty. House and Car use the controller's best item name when one
        // is set, otherwise a generic text. Any other value gets a default text.
        switch (m_ClassmatesReunionController.curType.sort)
        {
            case ClassmatesReunionSort.None:

                break;
            case ClassmatesReunionSort.TotalMoney:
                _BestSortInfo = LanguageController.GetText("tx_code_moneyName");
                break;
            case ClassmatesReunionSort.Health:
                _BestSortInfo = LanguageController.GetText("tx_code_healthName");
                break;
            case ClassmatesReunionSort.Reputation:
                _BestSortInfo = LanguageController.GetText("tx_code_reputarionName");
                break;
            case ClassmatesReunionSort.House:
                if (m_ClassmatesReunionController.curBestHouseName == string.Empty)
                {
                    _BestSortInfo = LanguageController.GetText("tx_code_houseName");
                }
                else
                {
                    _BestSortInfo = m_ClassmatesReunionController.curBestHouseName;
                }
                break;
            case ClassmatesReunionSort.Car:

                if (m_ClassmatesReunionController.curBestCarName == string.Empty)
                {
                    _BestSortInfo = LanguageController.GetText("tx_code_carName");
                }
                else
                {
                    _BestSortInfo = m_ClassmatesReunionController.curBestCarName;
                }
                break;
            default:
                _BestSortInfo = LanguageController.GetText("tx_code_defaultName");
                break;
        }

        //---奖励称号
        string _TitleInfo = string.Empty;
        // Title bands by rank: above 85, 66–85, 46–65, 26–45, 6–25, 2–5, and 1. A ranking of 0 or
        // below leaves the title empty.
        if (m_ClassmatesReunionController.curRanking > 85)
        {
            _TitleInfo = LanguageController.GetText("tx_code_resultClass_01");
        }
        else if (m_ClassmatesReunionController.curRanking > 65)
        {
            _TitleInfo = LanguageController.GetText("tx_code_resultClass_02");
        }
        else if (m_ClassmatesReunionController.curRanking > 45)
        {
            _TitleInfo = LanguageController.GetText("tx_code_resultClass_03");
        }
        else if (m_ClassmatesReunionController.curRanking > 25)
        {
            _TitleInfo = LanguageController.GetText("tx_code_resultClass_04");
        }
        else if (m_ClassmatesReunionController.curRanking > 5)
        {
            _TitleInfo = LanguageController.GetText("tx_code_resultClass_05");
        }
        else if (m_ClassmatesReunionController.curRanking > 1)
        {
            _TitleInfo = LanguageController.GetText("tx_code_resultClass_06");
        }
        else if (m_ClassmatesReunionController.curRanking == 1)
        {
            _TitleInfo = LanguageController.GetText("tx_code_resultClass_07");
        }

        // Rewards: rank 1 gets 100 reputation and adds to the first-place count. Ranks 2–5 get 20
        // and ranks 6–25 get 5, with the amount appended after the formatted text. Other ranks get
        // nothing.
        if (m_ClassmatesReunionController.curRanking == 1)
        {
            txMidContent.text = string.Format(LanguageController.GetText("tx_code_resultClass_Tip_01"), _BestSortInfo, _TitleInfo, 100);
            m_Player.ChangeReputation(100);
            m_Player.reunionGetFirstCount++;
        }
        else if (m_ClassmatesReunionController.curRanking >= 2 && m_ClassmatesReunionController.curRanking <= 5)
        {
            txMidContent.text = string.Format(LanguageController.GetText("tx_code_resultClass_Tip_03"), _BestSortInfo, _TitleInfo) + 20;
            m_Player.ChangeReputation(20);
        }
        else if (m_ClassmatesReunionController.curRanking > 5 && m_ClassmatesReunionController.curRanking <= 25)
        {
            txMidContent.text = string.Format(LanguageController.GetText("tx_code_resultClass_Tip_03"), _BestSortInfo, _TitleInfo) + 5;
            m_Player.ChangeReputation(5);
        }
        else
        {
            txMidContent.text = string.Format(LanguageController.GetText("tx_code_resultClass_Tip_02"), _BestSortInfo, _TitleInfo);
        }

        objTxMidContent.SetActive(true);
    }

    /// <summary>
    /// Clears the per-round state so the next OnEnable starts fresh. This includes the best-item
    /// names, so House and Car fall back to generic text unless they are set again.
    /// </summary>
    private void OnDisable()
    {
        m_ClassmatesReunionController.curBestCarName = string.Empty;
        m_ClassmatesReunionController.curBestHouseName = string.Empty;
        tag_RunOver = false;
        btnClose.enabled = false;

        curLastDist = 0;
        tag_LastCircle = false;
        curSurvivor = 100;

        tag_outOf85 = false;
    }

    /// <summary>
    /// True only when the point's local x and y both lie within the inclusive bounds from Awake.
    /// One axis alone does not count.
    /// </summary>
    private bool CheckArea()
    {
        int _Sutis = 0;

        if (transform.localPosition.x >= runPointJump_X_Min)
        {
            if (transform.localPosition.x <= runPointJump_X_Max)
            {
                _Sutis++;
            }
        }

        if (transform.localPosition.y >= runPointJump_Y_Min)
        {
            if (transform.localPosition.y <= runPointJump_Y_Max)
            {
                _Sutis++;
            }
        }

        if (_Sutis == 2)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Moves the target under the background so localPosition is measured in its frame, tests the
    /// inclusive target bounds, then puts it back under the ring centre. Setting the parent this
    /// way keeps the world position, so only the local coordinates change.
    /// </summary>
    private bool CheckRunTargetPointArea()
    {
        objRunTarget.transform.parent = rtBg;
        int _Sutis = 0;
        if (objRunTarget.transform.localPosition.x >= runTargetJump_X_Min)
        {
            if (objRunTarget.transform.localPosition.x <= runTargetJump_X_Max)
            {
                _Sutis++;
            }
        }

        if (objRunTarget.transform.localPosition.y >= runTargetJump_Y_Min)
        {
            if (objRunTarget.transform.localPosition.y <= runTargetJump_Y_Max)
            {
                _Sutis++;
            }
        }

        // Restored before returning in both outcomes, so the target keeps following the ring
        // centre.
        objRunTarget.transform.parent = tfCircleCenterPoint.transform;

        if (_Sutis == 2)
        {
            return true;
        }

        return false;
    }
}
