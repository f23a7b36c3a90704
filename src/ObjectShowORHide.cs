using UnityEngine;

public class ObjectShowORHide : MonoBehaviour 
{
    /// <summary>
    /// 显示物体
    /// </summary>
    /// <param name="obj"></param>
    public void ShowObj(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1, 1,1);
    }
    /// <summary>
    /// 隐藏物体
    /// </summary>
    /// <param name="obj"></param>
    public void HideObj(GameObject obj)
    {
        // Hides by flattening Y scale, so the object stays active and its scripts keep running.
        obj.transform.localScale = new Vector3(1, 0, 1);
    }
}
