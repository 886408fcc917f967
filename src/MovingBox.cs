/*
 * Recycles track pieces: a Road-tagged collider entering this trigger jumps 60 units ahead in
 * world z, and a RodeWin-tagged one jumps 79.9 units in local z.
 */
using UnityEngine;

public class MovingBox : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Road")
        {
            other.transform.position = new Vector3(other.transform.position.x, other.transform.position.y, other.transform.position.z + 60);
        }
        if (other.tag == "RodeWin")
        {
            other.transform.localPosition = new Vector3(other.transform.localPosition.x, other.transform.localPosition.y, other.transform.localPosition.z + 79.9f);
        }
    }
}
