/*
 * Lets callers destroy the GameObject this component is attached to by calling Destroy_self.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour
{
    public void Destroy_self()
    {
        GameObject.Destroy(gameObject);
    }
}
