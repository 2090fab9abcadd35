using UnityEngine;

public class playerController : MonoBehaviour
{
   	public float tempo=20.0f;
	public float maxTempo = 20.0f;
	private Rigidbody rb;
	private Transform target;
	public float turnrate;
	public float ruhetempo;
	public float trn;
	private int healthLeft;
	public float angle;
	private Animator anim;
	public float AngewBeschl;

	// Start is called before the first frame update
	void Start()
    {
		anim = GetComponent<Animator>();
		rb = GetComponent<Rigidbody>();
		turnrate = 100f;
	}

	// Update is called once per frame
	void Update()
	{
		// Überrollen: a key-down lasts one frame, so it is read here and not in FixedUpdate
		if (Input.GetKeyDown(KeyCode.Joystick1Button1))
		{
			anim.SetTrigger("fassRolle");
			
		}
	}

	// FixedUpdate is called at a fixed interval
	void FixedUpdate()
	{
		//Y-Achsen Drehung
		if (Input.GetAxis("Vertical") != 0)
		{
			rb.AddRelativeTorque(-Input.GetAxis("Vertical") * turnrate * 20.0f * Time.deltaTime, 0, 0, ForceMode.Force);
		}
		if (Input.GetAxis("Horizontal") != 0)
		{
			rb.AddRelativeTorque(0, Input.GetAxis("Horizontal") * turnrate * 20.0f * Time.deltaTime, 0, ForceMode.Force);
			// Roll torque is five times the yaw torque, so steering banks the craft hard.
			rb.AddRelativeTorque(0, 0, -Input.GetAxis("Horizontal") * turnrate * 100.0f * Time.deltaTime, ForceMode.Force);
		}
		float tempo1=ruhetempo+Input.GetAxis("Throttle")*tempo;
		// An impulse every physics step, so speed keeps building unless drag limits it.
		rb.AddRelativeForce(0, 0, tempo1, ForceMode.Impulse);
		// DeltaAngle(-90, x) maps level flight to 90, nose down toward 180 and nose up toward 0.
		angle = Mathf.DeltaAngle(-90, this.transform.rotation.eulerAngles.x);
		if (angle <= 90)
		{
			// Climbing or level bleeds idle speed by 0.1 per step, never below zero.
			ruhetempo = Mathf.Clamp(ruhetempo - 0.1f, 0, 50);
		}
		else
		{
			float hang = (angle - 90) / 90;
			// On a dive, hang runs 0 to 1, e.g. angle 135 gives 0.5, adding 0.15 per step and
			// capping idle speed at 25.
			ruhetempo = Mathf.Clamp(ruhetempo + 0.3f * hang, 0, 50 * hang);
		}
	}
}
