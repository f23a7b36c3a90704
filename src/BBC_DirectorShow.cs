using UnityEngine;

/// <summary>
/// 导演展示面板
/// </summary>
public class BBC_DirectorShow : MonoBehaviour
{
}
