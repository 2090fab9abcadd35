/*
 * Spawns a Cloud1 each time the terrain generator's pointer on the object named "Camera" moves
 * more than 5 along x, which with the default 5.8 column step is once per column.
 */
using UnityEngine;

public class clouds : MonoBehaviour {
    public Vector3 cpoint;
    private float start, sp;
    // Use this for initialization
    void Start () {
        GameObject target = GameObject.Find("Camera");
        var tmp = target.GetComponent<LandGeneration>();
        cpoint = tmp.pointer;
        start = cpoint.x;
	}
	
	// Update is called once per frame
	void Update () {
        GameObject target = GameObject.Find("Camera");
        var tmp = target.GetComponent<LandGeneration>();
        sp = tmp.pointer.x;
        if (sp - start > 5) {
            start = sp;
            cpoint = tmp.pointer;
            // Both ranges use integers, so y is 7 to 24 and z is -6 to 19.
            Vector3 pos = new Vector3(cpoint.x, Random.Range( 7, 25), Random.Range(-6, 20));
            Object.Instantiate(Resources.Load("Cloud1"), pos, Quaternion.Euler(90, 0, 0));
        }
	}
}
