/*
 * Debug helper. It logs this object's name with its world and local positions on any frame where
 * either has changed since it was last recorded. When a target is set, it also logs the distance
 * to that target every frame.
 */
using UnityEngine;

public class ShowPosition : MonoBehaviour
{
    public GameObject target;

    private Vector3 position = new Vector3(0f,0f,0f);
    private Vector3 localPosition = new Vector3 (0f,0f,0f);
    private string word = string.Empty;
    // Update is called once per frame
    void Update()
    {
        word = transform.name;
        if(transform.position != position)
        {
            word += "   position"+transform.position; 
            position = transform.position;
        }
        if(transform.localPosition != localPosition)
        {
            word += "   localPosition"+transform.localPosition; 
            localPosition = transform.localPosition;
        }
        // Logs only when a change added text to the name. On the first frame it logs unless both
        // positions are exactly zero.
        if(word!= transform.name)
        Debug.Log(word);

       if(target != null)
       {
           float distance = Vector3.Distance(transform.position,target.transform.position);
           Debug.Log(transform.name+"与"+target.name+"距离为 "+distance);
       }
    }
}
