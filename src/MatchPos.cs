/*
 * Each OnGUI call places this object beside rf, with an X offset of half of rf's width plus half
 * its own width plus 10 (200 and 100 give 160), and Y and Z offsets of zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchPos : MonoBehaviour {

public RectTransform rf;
private float offset_X;
private float offset_Y;
private float offset_Z;

void OnGUI () 
{
    SetOffset();

    this.transform.position = new Vector3(rf.position.x + offset_X, rf.position.y + offset_Y , rf.position.z + offset_Z);
    }

    private void SetOffset() {
        RectTransform self = this.GetComponent<RectTransform>();
        offset_X = rf.rect.width /2+ self.rect.width/2 + 10;
    }
}
