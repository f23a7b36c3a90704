/*
 * Test driver that auto-clicks a list of buttons. Once switched on by a left mouse click, it
 * invokes each listed button's onClick in turn, one every interval seconds of real time, wrapping
 * back to the start. Each further click switches the auto-clicking off or on again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TestOnClick : MonoBehaviour

{
    public float interval = 1.5f;//间隔时间
    public List<Button> listBtn;

    private float t1;//时间戳
    private float t2;//时间戳
    private int count;
    public bool tag_BeginOnClick;
    public void ShowBtnA()
    {
        Debug.Log("A");
    }
    public void ShowBtnB()
    {
        Debug.Log("B");
    }
    void Update()
    {
        if(Input.GetMouseButtonDown(0)) 
        {
            SetTestTag();
        }
        if (listBtn.Count == 0) return;
        if (!tag_BeginOnClick) return;
        t2 = Time.realtimeSinceStartup;
        // Uses unscaled real time, so it keeps running when timeScale is zero. t1 only moves when
        // a button fires, so after re-enabling, the next press fires at once if interval has
        // already passed.
        if (t2 - t1 > interval)
        {
            listBtn[count].onClick.Invoke();
            count++;
            if (count == listBtn.Count) count = 0;
            t1 = t2;
        }
    }

    //设置是否启用测试的按钮，如果玩家点击了游戏了，就启动测试按钮
    private void SetTestTag()
    {
        tag_BeginOnClick = !tag_BeginOnClick;
    }

}
