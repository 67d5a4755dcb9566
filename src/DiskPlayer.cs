/*
 * Lets a player catch and throw the ball. When the ball comes within 2 units on the ground plane,
 * or a "Loot" trigger touches it, the ball follows this player's follower. A bot shoots at once,
 * while a human player shoots on mouse release after turning to face botTarget. Shoot sets trow
 * for 0.25 s through Invoke("after"), which blocks an immediate re-catch, and gives the ball a
 * direction and a boost.
 */
using UnityEngine;

public class DiskPlayer : MonoBehaviour
{
	public bool ibot;
	public Ballon ball;
	public Transform follower;
	public bool igotball;
	public Transform botTarget;

	public Calcul_trajectoire trajectoire;

	public bool trow;
	public float rotation_speed = 5f; 

	private void Start()
	{
		this.ball = FindObjectOfType<Ballon>();
		this.trajectoire = FindObjectOfType<Calcul_trajectoire>();
	}

	public void OnTriggerStay(Collider other)
	{
		if (other.tag == "Loot" && !this.trow)
		{
			Debug.Log("OnTrigger");
			this.ball.follow = this.follower.gameObject;
			this.igotball = true;
			if (this.ibot)
			{
				this.Shoot();
			}
		}
	}

	public void Shoot()
	{
        trow = true;
        Invoke("after", 0.25f);
		this.igotball = false;
		this.ball.follow = null;
		this.ball.direction = base.transform.forward;
		this.ball.boost = 1.2f;
		this.ball.follower = true;
		this.ball.simulatePath();
	}

	public void after()
	{
		this.trow = false;
	}

	public void Controle()
	{
		if (!this.trow)
		{



			Vector3 ball_pos = this.ball.transform.position;
			Vector3 my_pos = base.transform.position;
			// Zeroing y makes the catch distance horizontal. A ball at (1,5,0) against a player at
			// the origin measures 1, so it is caught.
			ball_pos.y = 0f;
			my_pos.y = 0f;
			if (Vector3.Distance(ball_pos, my_pos) < 2f)
			{
                this.ball.follow = this.follower.gameObject;
				
				this.ball.direction =base.transform.forward;


				if (this.ibot)
				{
					this.Shoot();
				}
				else if (Input.GetMouseButtonUp(0))
				{
					Vector3 target_pos = this.botTarget.transform.position;
					target_pos.y = 0f;
					base.transform.LookAt(target_pos);
					this.Shoot();
				}
			}
		}
	}
	public void gogogo() { 
		Debug.Log("gogogo"); 
	}

	private void Update()
	{
			this.Controle();

        // While the ball is held, it copies the player's rotation and facing every frame, so a
        // throw leaves along the current heading.
        if (this.ball.follow == this.follower.gameObject)
		{
			this.ball.transform.rotation = base.transform.rotation;
			this.ball.direction = base.transform.forward;
		}
	}
}
