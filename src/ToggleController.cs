/*
 * Tracks which film genres are selected. Awake binds one toggle per FilmingType name, taking
 * tfToggle's children in order. Each toggle's change listener then adds or removes its one-based
 * key in m_SelectedTogglesDic. ChangeSelect, ResetSelect and SetInteractable only drive the
 * toggles; the dictionary follows through those listeners.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 电影类型选择
/// </summary>
public class ToggleController : MonoBehaviour
{
    public Transform tfToggle;    //电影类型选项的父物体，子物体顺序同电影类型
    private List<Toggle> toggles = new List<Toggle>();    //电影类型选项，顺序同电影类型
    public Dictionary<int, Toggle> m_SelectedTogglesDic = new Dictionary<int, Toggle>();    //已选择的电影类型  key从1开始

    private void Awake()
    {
        // Needs tfToggle to have at least as many children as FilmingType has names, each carrying
        // a Toggle. Otherwise GetChild or the listener setup fails here.
        int count = System.Enum.GetNames(typeof(FilmingType)).Length;
        for (int i = 0; i < count; i++)
        {
            // Declared inside the loop so each listener captures its own key: child i maps to key
            // i+1, e.g. the third child to key 3.
            int key = i + 1;
            Toggle toggle = tfToggle.GetChild(i).GetComponent<Toggle>();
            toggles.Add(toggle);
            toggle.onValueChanged.AddListener((isOn) =>
            {
                if (isOn)
                {
                    // The key check stops a second on event from throwing on a duplicate Add.
                    if (!m_SelectedTogglesDic.ContainsKey(key))
                    {
                        m_SelectedTogglesDic.Add(key, toggle);
                    }
                }
                else
                {
                    // Removing a key that is absent does nothing, so an off event for an
                    // unselected genre is harmless.
                    m_SelectedTogglesDic.Remove(key);
                }
            });
        }
    }

    //点击电影类型选项（场景中的Toggle）  key从1开始
    public void ChangeSelect(int key)
    {
        // Key 0 or a key above the genre count throws. A non-interactable toggle is left as it is,
        // which is how the lock after filming starts takes effect.
        Toggle toggle = toggles[key - 1];
        if (toggle.interactable)
        {
            toggle.isOn = !toggle.isOn;
        }
    }

    //新电影筹备时清空选择
    public void ResetSelect()
    {
        // Turning toggles off goes through their listeners, which empty m_SelectedTogglesDic.
        foreach (Toggle toggle in toggles)
        {
            toggle.isOn = false;
        }
        // Unlocks the toggles again in case an earlier film locked them.
        SetInteractable(true);
    }

    //开拍后不能再改电影类型
    public void SetInteractable(bool state)
    {
        foreach (Toggle toggle in toggles)
        {
            toggle.interactable = state;
        }
    }

    //获得当前选择的电影类型  key从1开始
    public List<int> GetSelectType()
    {
        // Returns a copy, so callers cannot change the selection through it. Dictionary key order
        // is not guaranteed to follow genre order.
        return new List<int>(m_SelectedTogglesDic.Keys);
    }
}
