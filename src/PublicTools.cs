/*
 * CheckVersion ignores its argument and always returns false.
 */
using UnityEngine;
using UnityEngine.Networking;

public class PublicTools
{
    public static bool CheckVersion(string localVersion)
    {
        return false;
    }
}
