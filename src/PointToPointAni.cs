/*
 * Flies a UI object in three phases driven from FixedUpdate: a straight glide from the start point
 * to a random offset, a jitter of random one-step moves, then a glide to the target point. Init
 * records the two world positions and hides the object, so it must run before Move, which
 * re-randomises scale, offset and final duration and shows the object. One phase flag is set at a
 * time. After the last phase the object is destroyed when tag_test is set, or else deactivated for
 * reuse.
 */
using UnityEngine;

public class PointToPointAni : MonoBehaviour
{
    public bool tag_test;
    [Header("缩放(对XY轴同时生效)")]
    public float scaleMin=1;
    public float scaleMax=1;

    [Header("距离起始点远近的随机值(对X轴生效)")]
    public float rdPositionMin_X = -150;
    public float rdPositionMax_X = 150;

    [Header("距离起始点远近的随机值(对Y轴生效)")]
    public float rdPositionMin_Y = -150;
    public float rdPositionMax_Y = 150;


    [Header("起始点到随机点的过场时间")]
    public float lifetime1 = 1.8f;
    [Header("抖动时间")]
    public float lifetime2 = 0.9f;
    [Header("抖动范围")]
    public float shakeDistance = 20;
    [Header("抖动点到最终目标点的行进时长随机值")]
    public float rdLifeTime3Min = 0.5f;
    public float rdLifeTime3Max = 2;
    /// <summary>
    /// Duration of the last phase, drawn on each Move from rdLifeTime3Min to rdLifeTime3Max.
    /// </summary>
    private float lifetime3;

    /// <summary>
    /// Phase progress, as fractions 0..1 of each phase's duration.
    /// </summary>
    private float lifetimer1;
    private float lifetimer2;
    private float lifetimer3;

    private Vector3 startPoint;
    private Vector3 randomPoint;
    private Vector3 targetPoint;

    private bool AnimTrigger1;
    private bool AnimTrigger2;
    private bool AnimTrigger3;
    private void SetRandom()
    {
        float rdScale = Random.Range(scaleMin, scaleMax);
        RectTransform RT = GetComponent<RectTransform>();
        // The same random factor scales X and Y; Z scale is 0.
        RT.localScale = new Vector3(rdScale,rdScale,0);

        lifetime3 = Random.Range(rdLifeTime3Min, rdLifeTime3Max);

        float xp = Random.Range(rdPositionMin_X, rdPositionMax_X);
        float yp = Random.Range(rdPositionMin_Y, rdPositionMax_Y);
        randomPoint = startPoint + new Vector3(xp, yp, 0);
        AnimTrigger1 = true;
        AnimTrigger2 = false;
        AnimTrigger3 = false;

    }
    public void Init(Transform p1, Transform p2)
    {
        startPoint = p1.position;
        targetPoint = p2.position;
        transform.position = startPoint;
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// 执行缓冲前调用
    /// </summary>
    public void Move()
    {
        SetRandom();
        // Positions captured by Init are used, so moving p1 after Init does not move the start.
        transform.position = startPoint;
        lifetimer1 = 0;
        AnimTrigger1 = true;
        AnimTrigger2 = false;
        AnimTrigger3 = false;
        this.gameObject.SetActive(true);
    }
    private void FixedUpdate()
    {
        if (AnimTrigger1)
        {
            // Inside FixedUpdate Time.deltaTime is the fixed step; with 0.02 s and lifetime1 1.8
            // the glide takes 90 steps. A zero duration gives infinity, which ends the phase in
            // one step.
            lifetimer1 += Time.deltaTime / lifetime1;
            transform.position = Vector3.Lerp(startPoint, randomPoint, lifetimer1);

            if (lifetimer1 >= 1)
            {
                AnimTrigger1 = false;
                AnimTrigger2 = true;
                AnimTrigger3 = false;
                lifetimer1 = 0;
                lifetimer2 = 0;
                lifetimer3 = 0;
            }
        }
        else if (AnimTrigger2)
        {
            lifetimer2 += Time.deltaTime / lifetime2;
            // Each step moves shakeDistance times the step along one of four random directions,
            // e.g. 20 * 0.02 = 0.4 units.
            transform.position = Shake(transform.position, shakeDistance);

            if (lifetimer2 >= 1)
            {
                // The last phase sets out from where the jitter left the coin.
                randomPoint = transform.position;
                AnimTrigger1 = false;
                AnimTrigger2 = false;
                AnimTrigger3 = true;
                lifetimer1 = 0;
                lifetimer2 = 0;
                lifetimer3 = 0;
            }
        }
        else if (AnimTrigger3)
        {
            lifetimer3 += Time.deltaTime / lifetime3;
            // Vector3.Lerp clamps its factor, so the last step lands exactly on the target.
            transform.position = Vector3.Lerp(randomPoint, targetPoint, lifetimer3);

            if (lifetimer3 >= 1)
            {
                AnimTrigger1 = false;
                AnimTrigger2 = false;
                AnimTrigger3 = false;
                lifetimer1 = 0;
                lifetimer2 = 0;
                lifetimer3 = 0;

                if (tag_test)
                {
                    Destroy(this.gameObject);
                }
                else
                {
                    this.gameObject.SetActive(false);
                }
            }
        }


    }
    Vector3 Shake(Vector3 pos, float speed)
    {
        switch (Random.Range(0, 4))
        {
            case 0:
                pos += Vector3.left * speed * Time.deltaTime;
                break;
            case 1:
                pos += Vector3.right * speed * Time.deltaTime;
                break;
            case 2:
                pos += Vector3.up * speed * Time.deltaTime;
                break;
            case 3:
                pos += Vector3.down * speed * Time.deltaTime;
                break;
        }
        return pos;
    }
}
