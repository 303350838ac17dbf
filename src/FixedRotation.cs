/*
 * Resets its transform's world rotation every frame to the Euler angles in Rotation, whatever its
 * parent does.
 */
using UnityEngine;
using UnityEngine.UI;
using DownTheRoad.Messages;
using com.torvinex.pangolin.config;

public class FixedRotation : MonoBehaviour
{
    public Vector3 Rotation;
    
    void Update () 
    {
        transform.rotation = Quaternion.Euler(Rotation);
    }
}
