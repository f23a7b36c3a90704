/*
 * Exposes a static check, IsCorrect, that always returns true.
 */
using UnityEngine;

public class SignatureVerify : MonoBehaviour
{
    internal static int myHash;

    public static bool IsCorrect()
    {
        return true;
    }
}
