/*
 * Holds one research project's cost and stat effects, its server ID, and the image and text that
 * show its progress.
 */
using UnityEngine.UI;

/// <summary>
/// 科研项目(彩蛋)数据
/// </summary>
public class Payment_EasterEgg_Data
{
    public string name = string.Empty;
    public long money;
    public int reputarion;
    public int health;
    public int serverID;//服务器上的项目ID
    public Image imgProgress;
    public Text txProgress;
}
