/*
 * Component exposing ConnectStore, whose body is empty.
 */
using UnityEngine;

public class TestConnectStore : MonoBehaviour
{
    public void ConnectStore()
    {
        
    }
}
