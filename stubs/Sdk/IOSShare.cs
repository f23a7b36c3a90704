// Stand-in for the iOS native share plugin component; the game only holds a reference to it.
using UnityEngine;

public class IOSShare : MonoBehaviour
{
}
