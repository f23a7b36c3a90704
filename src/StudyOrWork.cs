/*
 * Fills a child's name, age and current stage. Close plays the close sound, hides the panel and
 * asks the hint controller to show its next hint.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 子女升学或工作的消息面板
/// </summary>
public class StudyOrWork : MonoBehaviour
{
    public Text txName;
    public Text txAge;
    public Text txStage;

    public void SetMsg(Child child, Player player)
    {
        txName.text = child.name;
        txAge.text = child.age.ToString();
        txStage.text = child.curStage;
    }

    public void Close()
    {
        GameSoundController._instance.PlayOnClickButtonCloseSound();
        gameObject.SetActive(false);
        GameHintController._instance.ShowHintText();
    }
}
