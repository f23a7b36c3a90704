/*
 * Holds one log message and its stack trace, built through Init. Show draws both as GUILayout
 * labels, so it has to be called during OnGUI.
 */
using UnityEngine;

public class logdata
{
    public string output = string.Empty;
    public string stack = string.Empty;

    public static logdata Init(string output, string stack)
    {
        logdata temp = new logdata();
        temp.output = output;
        temp.stack = stack;
        return temp;
    }

    public void Show()
    {
        GUILayout.Label(output);
        GUILayout.Label(stack);
    }
}
