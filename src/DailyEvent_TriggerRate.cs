/*
 * A plain record pairing an event id with a property value and rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyEvent_TriggerRate
{
    public int ID;//事件编号
    public int propertyValues;//属性值
    public int rate;//可行性概率
}
