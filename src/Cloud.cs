/*
 * Scrolls a set of cloud objects along world z each frame and wraps each one back to its start
 * edge once it passes its end edge. Update calls CloudMove, which does nothing until Player.self
 * exists. Each CloudMoveClass entry carries its own object, direction, speeds and viewport edges.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cloud : MonoBehaviour {

    public List<CloudMoveClass> cloudData=new List<CloudMoveClass>();
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        CloudMove();
	}

    void CloudMove()
    {
        if (Player.self == null)
            return;
        foreach (CloudMoveClass item in cloudData)
        {
            // A speed of zero counts as unset, so the cloud starts at originalSpeed; a cloud whose
            // acceleration brings it to exactly zero also restarts.
            if (item.curSpeed == 0)
            {
                item.curSpeed = item.originalSpeed;
            }
            // New z is old z plus direction times speed times frame time, minus the camera's z
            // movement this frame; for example, direction 1, speed 2, deltaTime 0.5 and camera
            // move 0.3 add 0.7.
            Tool.SetPositionZ(item.cloudObj.transform, item.cloudObj.transform.position.z + item.direction * item.curSpeed * Tool.deltaTime - CameraMgr.self.curMoveV3.z);
            item.curSpeed = item.curSpeed + item.acceleration * Tool.deltaTime;

            Vector3 tempV3 = item.cloudObj.transform.position;
            // Edges are viewport x fractions converted at a depth equal to the camera-to-cloud x
            // gap, and only the world z of the result is used. A cloud moving toward +z past
            // toPosInScreen jumps to fromPosInScreen and its speed restarts.
            if ((tempV3.z >= Camera.main.ViewportToWorldPoint(new Vector3(item.toPosInScreen, 0.5f, Camera.main.transform.position.x - (item.cloudObj.transform.position.x))).z && item.direction == 1))
            {
                Tool.SetPositionZ(item.cloudObj.transform, Camera.main.ViewportToWorldPoint(new Vector3(item.fromPosInScreen, 0.5f, Camera.main.transform.position.x - (item.cloudObj.transform.position.x))).z);
                item.curSpeed = item.originalSpeed;
            }
            else if (tempV3.z <= Camera.main.ViewportToWorldPoint(new Vector3(item.fromPosInScreen, 0.5f, Camera.main.transform.position.x - (item.cloudObj.transform.position.x))).z && item.direction == -1)
            {
                // Mirror case for direction -1: past the from edge the cloud jumps to the to edge.
                Tool.SetPositionZ(item.cloudObj.transform, Camera.main.ViewportToWorldPoint(new Vector3(item.toPosInScreen, 0.5f, Camera.main.transform.position.x - (item.cloudObj.transform.position.x))).z);
                item.curSpeed = item.originalSpeed;
            }
        }

    }
}
