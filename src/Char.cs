/*
 * Moves the player's rigidbody and lets colored pickups redirect world gravity. A pickup's tag
 * picks a gravity direction in the x/y plane, turns the parent 90 degrees about z and sets
 * caseSwitch. CharMove then reads caseSwitch so that left and right push along the axis at right
 * angles to gravity, while up and down always push along z.
 */
using UnityEngine;

public class Char : MonoBehaviour  
{
	public GameObject parent;
	public float thrust;
	public Rigidbody rb;
	/// <summary>
	/// 0 to 3 stand for gravity -y, +x, +y and -x, matching the white, blue, yellow and green
	/// pickups.
	/// </summary>
	int caseSwitch;

	private AudioSource sound;

	void Start()
	{
		rb = GetComponent <Rigidbody> ();
		thrust = 500;
		caseSwitch = 0;

		sound=this.gameObject.GetComponent<AudioSource>();
	}

	void FixedUpdate()
	{
		this.CharMove ();
	}
		
	void OnTriggerEnter(Collider other) 
	{
		// The current gravity is copied so that its z part is kept; only x and y are replaced.
		Vector3 currentGrav = Physics.gravity;
		if (other.gameObject.CompareTag ("blue")) 
		{
			other.gameObject.SetActive(false);
			currentGrav.x = 9.81f;
			currentGrav.y = 0;
			// Every pickup turns the parent by the same 90 degrees, no matter which color it is.
			parent.transform.Rotate (0, 0, 90);
			caseSwitch = 1;
			sound.Play();
		}
		if (other.gameObject.CompareTag ("yellow")) 
		{
			other.gameObject.SetActive(false);
			currentGrav.x = 0;
			currentGrav.y = 9.81f;
			parent.transform.Rotate (0, 0, 90);
			caseSwitch = 2;
			sound.Play();
		}
		if (other.gameObject.CompareTag ("green")) 
		{
			other.gameObject.SetActive(false);
			currentGrav.x = -9.81f;
			currentGrav.y = 0;
			parent.transform.Rotate (0, 0, 90);
			caseSwitch = 3;
			sound.Play();
		}
		if (other.gameObject.CompareTag ("white")) 
		{
			other.gameObject.SetActive(false);
			currentGrav.x = 0;
			currentGrav.y = -9.81f;
			parent.transform.Rotate (0, 0, 90);
			caseSwitch = 0;
			sound.Play();
		}
		Physics.gravity = currentGrav;
	}

	void CharMove()
	{
		if (Input.GetKey ("up")) 
		{
			// The force is thrust times the physics step, so 10 units each step at the default
			// 0.02 s with thrust 500.
			rb.AddForce (0, 0, thrust * Time.fixedDeltaTime);
		}
		if (Input.GetKey ("down")) 
		{
			rb.AddForce(0, 0, -thrust*Time.fixedDeltaTime);
		}
		if (Input.GetKey ("left")) 
		{
			switch (caseSwitch) {
			case 0:
				rb.AddForce (-thrust * Time.fixedDeltaTime, 0, 0);
				break;
			case 1:
				// With gravity along +x (blue), left pushes -y.
				rb.AddForce (0, -thrust * Time.fixedDeltaTime, 0);
				break;
			case 2:
				rb.AddForce (thrust * Time.fixedDeltaTime, 0, 0);
				break;
			case 3:
				rb.AddForce (0, thrust * Time.fixedDeltaTime, 0);
				break;
			default:
				break;
			}
		}
		if (Input.GetKey ("right")) 
		{
			switch (caseSwitch) {
			case 0:
				rb.AddForce (thrust * Time.fixedDeltaTime, 0, 0);
				break;
			case 1:
				rb.AddForce (0, thrust * Time.fixedDeltaTime, 0);
				break;
			case 2:
				rb.AddForce (-thrust * Time.fixedDeltaTime, 0, 0);
				break;
			case 3:
				rb.AddForce (0, -thrust * Time.fixedDeltaTime, 0);
				break;
			default:
				break;
			}
		}
	}
}
