using UnityEngine;

public class CamBack : MonoBehaviour {

    public GameObject player;
    Vector3 offset;
    public float speed;
    public Camera cam;
    public float distance;
    public float Yoffset;
    float count;
    Vector3 lastPlayerPosition;

    /// <summary>
    /// These assignments overwrite any inspector values for speed, Yoffset and distance.
    /// </summary>
    void Start () {
        offset = transform.position - player.transform.position;
        speed = 0.1f;
        Yoffset = 1f;
        distance = 10f;
    }
	
	// Update is called once per frame
	void Update () {

        // Rotation Sets the spectator to face the player direction
               
        var headingAngle = Quaternion.Angle(cam.transform.rotation, player.transform.rotation);
        // The Slerp factor grows with the angle gap. A 60° gap with speed 0.1 and deltaTime 0.02
        // gives 0.02 * 0.1 * 30 = 0.06 of the way per frame.
        headingAngle = headingAngle / 2;
        transform.rotation = Quaternion.Slerp(cam.transform.rotation, player.transform.rotation, Time.deltaTime * speed * headingAngle);

        // Positioning with rotation in mind
        
        var wantedLocation = Quaternion.LookRotation(player.transform.position - transform.position);
        // RotateTowards takes degrees, so with speed 0.1 this turns at most 0.1° per second.
        transform.rotation = Quaternion.RotateTowards(transform.rotation, wantedLocation, speed * Time.deltaTime);

        /* transformposition is based on playerposition + Yoffset + camrotation * vector forward * -distance
         * 
         */
        var offset = new Vector3(0, Yoffset, 0);
        // Placement ignores the rotation above: the camera sits distance units behind along cam's
        // forward, lifted by Yoffset.
        transform.position = player.transform.position + offset + (cam.transform.rotation * Vector3.forward * -distance);
    }
}
