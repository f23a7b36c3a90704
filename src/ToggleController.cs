using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 电影类型选择
/// </summary>
public class ToggleController : MonoBehaviour
{
    public List<Toggle> toggles = new List<Toggle>();    //电影类型选项，顺序同电影类型
    public Dictionary<int, Toggle> m_SelectedTogglesDic = new Dictionary<int, Toggle>();    //已选择的电影类型  key从1开始

    private void Start()
    {
        for (int i = 0; i < toggles.Count; i++)
        {
            int key = i + 1;
            Toggle toggle = toggles[i];
            toggle.onValueChanged.AddListener((isOn) =>
            {
                if (isOn)
                {
                    if (!m_SelectedTogglesDic.ContainsKey(key))
                    {
                        m_SelectedTogglesDic.Add(key, toggle);
                    }
                }
                else
                {
                    m_SelectedTogglesDic.Remove(key);
                }
            });
        }
    }

    //获得当前选择的电影类型  key从1开始
    public List<int> GetSelectType()
    {
        return new List<int>(m_SelectedTogglesDic.Keys);
    }
}
