/*
 * Serializable holder for every checkpoint's save data, stored inside
 * LocalSelfJsonData.m_OnHookState.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 挂机关卡状态（存档）
/// </summary>
[Serializable]
public class OnHookState
{
    public List<OnHookCheckPointSaveData> listCheckPoints = new List<OnHookCheckPointSaveData>();
}
