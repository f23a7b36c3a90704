using UnityEngine;

public class logdata
{
    public string output = string.Empty;
    public string stack = string.Empty;

    public static logdata Init(string o, string s)
    {
        logdata temp = new logdata();
        temp.output = o;
        temp.stack = s;
        return temp;
    }

    /// <summary>
    /// Uses GUILayout, so it must be called from OnGUI.
    /// </summary>
    public void Show()
    {
        GUILayout.Label(output);
        GUILayout.Label(stack);
    }
}
