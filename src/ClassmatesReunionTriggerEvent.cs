/*
 * Shrinks the reunion ring one step each time its trigger callback runs, up to allDescaleTimes
 * steps. Each step resizes the drawn ring and collider and shifts the ring centre (objGoal) by one
 * band in a random direction within bounds. It then places the target inside the new ring and
 * rewrites the point script's speed and survivor rates, so the next leg again takes descaleTime
 * seconds. ClassmatesReunionPointRun sets maxRadius and avgRadius in its Awake, and OnDisable
 * resets the step count for the next round.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ClassmatesReunionTriggerEvent : MonoBehaviour
{
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public Button btnClose;

    // 红点点变化
    public GameObject objRun;
    public GameObject objLastGoal_Pre;

    /// <summary>
    /// 目标点
    /// </summary>
    public RectTransform tfTarget;

    /// <summary>
    /// 区域的碰撞器
    /// </summary>
    public CircleCollider2D cc;

    /// <summary>
    /// 最大变小次数
    /// </summary>
    public int allDescaleTimes;

    /// <summary>
    /// 区域中心点
    /// </summary>
    public GameObject objGoal;

    /// <summary>
    /// 红点
    /// </summary>
    public GameObject objRunPoint;

    public float minRadius = 40;
    /// <summary>
    /// Width of one radius band. ClassmatesReunionPointRun sets it to a fifth of maxRadius.
    /// </summary>
    public float avgRadius;

    /// <summary>
    /// 初始动画宽度
    /// </summary>
    public float initWidth=516;
    /// <summary>
    /// 最大半径
    /// </summary>
    public float maxRadius;
    /// <summary>
    /// 当前变小次数
    /// </summary>
    public int curDescaleTime;

    public Transform tfBeginPos;

    public ClassmatesReunionPointRun m_ClassmatesReunionPointRun;

    public ClassmatesReunionController m_ClassmatesReunionController;

    public RectTransform rtBg;

    //在区域内随机出现的范围
    private int circleJump_X_Min, circleJump_X_Max;
    private int circleJump_Y_Min, circleJump_Y_Max;
    private int runTargetJump_X_Min, runTargetJump_X_Max;
    private int runTargetJump_Y_Min, runTargetJump_Y_Max;

    public Text txContourLine;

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

        //目标点的跳转区域
        runTargetJump_X_Max = Convert.ToInt32(_Width * 0.5 * 0.9);
        runTargetJump_X_Min = Convert.ToInt32(-_Width * 0.5 * 0.9);
        runTargetJump_Y_Max = Convert.ToInt32(_Height * 0.5 * 0.9);
        runTargetJump_Y_Min = Convert.ToInt32(-_Height * 0.5 * 0.9);
    }

    private void OnEnable()
    {
    }

    /// <summary>
    /// 重置变小次数
    /// </summary>
    private void OnDisable()
    {
        curDescaleTime = 0;
    }

    /// <summary>
    /// Runs on each physics step while a collider stays inside, advancing one shrink per call until
    /// the count reaches allDescaleTimes.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (curDescaleTime < allDescaleTimes)
        {
            //小圆碰到大圆变小
            UpdateCircle();
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// 更新同学会大圆小圆的直径大小，目标点位置
    /// </summary>
    public void UpdateCircle()
    {

        // Example with avgRadius 66.6: step 1 gives a radius of 4 bands (266.4) and step 4 gives
        // 66.6. Step 5 also uses one band, but only picks a target and leaves the ring as it is.
        curDescaleTime++;
        float _Radius = 0;

        if (curDescaleTime != 5)
        {
            _Radius = (5 - curDescaleTime) * avgRadius;

        }
        else
        {
            //最后一部分是目标点的活动范围
            _Radius = 1 * avgRadius;

        }

        //---设置区域半径和目标点的活动区域
        if (curDescaleTime != 5)
        {
            // sizeDelta takes a diameter, while the collider takes a radius.
            float _NewRadius = _Radius*2;
            tfTarget.sizeDelta = new Vector2(_NewRadius, _NewRadius);
            cc.radius = _Radius;

            // 区域随机位置
            Vector3 _AreaPos = objGoal.transform.localPosition;
            // The centre moves exactly avgRadius + 1 from its previous spot in a random direction.
            // It is retried until it lands within ±65% of the background box, and each retry
            // starts again from the same previous spot.
            while (true)
            {
                //随机区域位置
                Vector2 newTwo = UnityEngine.Random.insideUnitCircle * avgRadius;
                Vector2 newCircle = newTwo.normalized * (avgRadius + 1);
                Vector3 newPos = new Vector3(newCircle.x, newCircle.y, 0);

                var uiPos = newPos + _AreaPos;

                objGoal.transform.localPosition = uiPos;
                if (CheckGoalArea())
                {
                    break;
                }
            }

            txContourLine.text = m_ClassmatesReunionController.GetContourLineValue()+string.Empty;
        }

        //---设置目标活动区域
        while (true)
        {
            // On step 5 the radius is halved on every pass, retries included, so the target area
            // keeps shrinking until a spot passes.
            if (curDescaleTime == 5)
            {
                _Radius = _Radius / 2;
            }

            Vector2 newTwo = UnityEngine.Random.insideUnitCircle * _Radius;
            // Normalizing and rescaling by the magnitude leaves the vector unchanged, so the
            // target lands anywhere within _Radius of the centre.
            Vector2 newCircle = newTwo.normalized * (newTwo.magnitude);
            Vector3 newPos = new Vector3(newCircle.x, newCircle.y, 0);

            m_ClassmatesReunionPointRun.objRunTarget.transform.localPosition = newPos;

            // After the check the target is parented under objGoal, so its local position is an
            // offset from the new centre.
            if (CheckRunTargetPointArea())
            {
                break;
            }
        }
        //---设置小红点速度,总计消耗5秒时间
        float _RunDist = Vector3.Distance(objRunPoint.transform.position, m_ClassmatesReunionPointRun.objRunTarget.transform.position);
        // Reset so the point reaches the new target in descaleTime seconds.
        m_ClassmatesReunionPointRun.speed = _RunDist / m_ClassmatesReunionPointRun.descaleTime;

        // On the last step the point script switches to its final mode. The survivor rate is set
        // so the count reaches the ranking at the end: over descaleTime when there are 5 steps,
        // otherwise over lastDist / speed_CurLastDist (0.3 s with defaults).
        if (curDescaleTime == allDescaleTimes)
        {
            m_ClassmatesReunionPointRun.tag_LastCircle = true;
            if (allDescaleTimes == 5)
            {
                m_ClassmatesReunionPointRun.eachSurvivorInterval = (m_ClassmatesReunionPointRun.curSurvivor - m_ClassmatesReunionController.curRanking) / m_ClassmatesReunionPointRun.descaleTime;
            }
            else
            {
                //最后一次变小动画有差异
                m_ClassmatesReunionPointRun.eachSurvivorInterval = (m_ClassmatesReunionPointRun.curSurvivor - m_ClassmatesReunionController.curRanking) / (m_ClassmatesReunionPointRun.lastDist / m_ClassmatesReunionPointRun.speed_CurLastDist);
            }
        }
        else
        {
            // Otherwise the unspent remainder of the last leg is added to the next. Example: a
            // remainder of 1.2 with avg 16 gives (1.2+16)/5 = 3.44 per second, and the remainder
            // then resets to 16.
            m_ClassmatesReunionPointRun.eachSurvivorInterval = (m_ClassmatesReunionPointRun.curSurvivorInterval + m_ClassmatesReunionPointRun.avgSurvivorInterval) / m_ClassmatesReunionPointRun.descaleTime;
            m_ClassmatesReunionPointRun.curSurvivorInterval = m_ClassmatesReunionPointRun.avgSurvivorInterval;
        }
    }

    /// <summary>
    /// 时间到达目标时产生原地表现
    /// </summary>
    private void AddPoint()
    {
        GameObject _Ins = Instantiate(objLastGoal_Pre, objRun.transform);
        _Ins.transform.position = transform.position;
    }

    /// <summary>
    /// True only when the ring centre's local x and y both lie within the inclusive ±65% box from
    /// Awake.
    /// </summary>
    private bool CheckGoalArea()
    {
        int _Sutis = 0;
        if (objGoal.transform.localPosition.x >= circleJump_X_Min)
        {
            if (objGoal.transform.localPosition.x <= circleJump_X_Max)
            {
                _Sutis++;
            }
        }

        if (objGoal.transform.localPosition.y >= circleJump_Y_Min)
        {
            if (objGoal.transform.localPosition.y <= circleJump_Y_Max)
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
    /// Same test as the point script's version, but it returns the target to objGoal afterwards.
    /// </summary>
    private bool CheckRunTargetPointArea()
    {
        m_ClassmatesReunionPointRun.objRunTarget.transform.parent = rtBg;
        int _Sutis = 0;
        if (m_ClassmatesReunionPointRun.objRunTarget.transform.localPosition.x >= runTargetJump_X_Min)
        {
            if (m_ClassmatesReunionPointRun.objRunTarget.transform.localPosition.x <= runTargetJump_X_Max)
            {
                _Sutis++;
            }
        }

        if (m_ClassmatesReunionPointRun.objRunTarget.transform.localPosition.y >= runTargetJump_Y_Min)
        {
            if (m_ClassmatesReunionPointRun.objRunTarget.transform.localPosition.y <= runTargetJump_Y_Max)
            {
                _Sutis++;
            }
        }

        m_ClassmatesReunionPointRun.objRunTarget.transform.parent = objGoal.transform;
        if (_Sutis == 2)
        {
            return true;
        }

        return false;
    }
}
