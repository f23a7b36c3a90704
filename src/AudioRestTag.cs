/*
 * Empty MonoBehaviour with no fields or methods; it carries no behaviour of its own.
 */
using UnityEngine;

public class AudioRestTag : MonoBehaviour
{

}
