// Stand-in for the Android native share plugin component; the game only holds a reference to it.
using UnityEngine;

public class AndroidNativeShare : MonoBehaviour
{
}
