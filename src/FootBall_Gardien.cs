/*
 * Moves a player rigidbody toward a private Target transform that is chosen by the foot state ff,
 * and feeds the Animator from the measured speed. In Runne it chases the ball while the ball is
 * within 5 units of start_pos; otherwise Simple tracks the ball's z along the player's line, and
 * Move then sets the velocity. Goalkick and Touche play a kick or throw animation, and once past
 * halfway they hand the ball over through the team's Shoot or passe and switch everyone to Runne.
 * TryJump tweens Target along an arc to a point on the ball's predicted path.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class FootBall_Gardien : MonoBehaviour
{
	public delegate void AnimationHandle();

	[Serializable]
	public class action
	{
		public string Animation;

		public bool isplay;
	}

	public FootBall_Gardien.AnimationHandle animationState;

	public float speed = 15f;

	public bool iambot;

	public int int_team;

	public foot ff;

	public FootBall_Gardien.action act_simple;

	[HideInInspector]
	public Rigidbody rig;

	[HideInInspector]
	public Animator meca;

	public Collider ColliderPos;

	public Transform Target;

	public string str = "magnitude";

	public Vector3 last_pos;

	public Vector3 calcul_velocity;

	public float Magnitude;

	public Ballon ballon;

	private FootBall_Team team;

	public Vector3 start_pos;

	public bool shoot;

	public bool trow;

	public float Distance;

	public bool Ontime;

	
	private void Start()
	{
		this.meca = base.gameObject.GetComponentInChildren<Animator>();
		this.rig = base.gameObject.GetComponentInChildren<Rigidbody>();
		this.team = UnityEngine.Object.FindObjectOfType<FootBall_Team>();
		this.ballon = UnityEngine.Object.FindObjectOfType<Ballon>();
		// Each player gets its own new scene object as Target, named "T" plus its name. Resest
		// kills its tweens so a pending DOJump does not drag it away after the reset.
		this.Target = new GameObject().transform;
		this.Target.name = "T" + base.name;
		this.Target.position = base.transform.position;
		this.start_pos = base.transform.position;
		animationState = new AnimationHandle(Wait);
	}

	public void Wait()
	{
	}

	
	public void Resest()
	{
		base.transform.position = this.start_pos;
		this.Target.position = this.start_pos;
		this.Target.DOKill(false);
    }

	
	public void Controle()
	{
		if (Input.GetMouseButtonDown(0))
		{
			GameManager.me.wood = 0;
		}
		if (Input.GetMouseButton(0))
		{
			// wood restarts at 0 on press and gains 1 per frame while held, up to 100. On release,
			// shoot stays true for 1 s.
			GameManager.me.wood = Mathf.Clamp(GameManager.me.wood + 1, 0, 100);
		}
		if (Input.GetMouseButtonUp(0))
		{
			this.shoot = true;
			base.Invoke("Set_False", 1f);
		}
	}

	public void Set_False()
	{
		this.shoot = false;
	}

	public Vector3 check_jump()
	{
		float closest = 1000f;
		Vector3 result = Vector3.zero;
		Vector3 anchor = base.transform.position;
		// The anchor is a fixed point at x = ±2.5 on the centre line, chosen by side rather than
		// by the player's own position.
		if (this.iambot)
		{
            anchor = new Vector3(2.5f, 0, 0);
        }
        else
		{
			anchor = new Vector3( -2.5f , 0 , 0); 
		}


        Vector3[] segments = this.ballon.segments;
		for (int i = 0; i < segments.Length; i++)
		{
			Vector3 point = segments[i];
			float d = Vector3.Distance(point, anchor);
			if (d < closest)
			{
				closest = d;
				result = point;
			}
		}
		if (this.iambot)
		{
			// The chosen point is clamped into this side's x band. A closest point at x = 1
			// becomes 2 for a non-bot. If segments is empty, the result is the origin clamped,
			// giving (±2, 0, 0).
			result.x = Mathf.Clamp(result.x, -80f, -2f);
		}
		else
		{
			result.x = Mathf.Clamp(result.x, 2f, 80f);
		}
		return result;
	}




	public void after()
	{
		this.Ontime = false;
	}

	public void Penalty()
	{
	}

	public void Simple()
	{
		if (!this.act_simple.isplay)
		{
			this.act_simple.isplay = true;
			this.meca.Play(this.act_simple.Animation);
		}
		if (base.transform.position.z > this.Target.position.z)
		{
			this.meca.SetBool("miroir", false);
		}
		else
		{
			// miroir is true when the target's z is at or above the player's z.
			this.meca.SetBool("miroir", true);
		}
		Vector3 position = this.Target.transform.position;
		position.z = this.ballon.transform.position.z;
		// The target follows the ball's z but stays within ±4.5, so a ball at z = 7 puts the
		// target at 4.5.
		position.z = Mathf.Clamp(position.z, -4.5f, 4.5f);
		position.y = 0f;
		this.Target.position = position;
	}

	
	public void FixedUpdate()
	{
			AnimatorStateInfo currentAnimatorStateInfo = this.meca.GetCurrentAnimatorStateInfo(0);
			if (this.ff == foot.Normal)
			{
			}
			else if (this.ff == foot.Runne)
			{
				float ball_distance = Vector3.Distance(this.ballon.transform.position, start_pos);
				if (ball_distance < 5f)
				{
					Vector3 position = this.ballon.transform.position;
					position.y = 0f;
					this.Target.transform.position = position;
				}
				else
				{
					this.Simple();
				}
				this.Move();
			}
			else if (this.ff == foot.Centre)
			{
			}
			else if (this.ff == foot.Corner)
			{
			}
			else if (this.ff == foot.Goalkick)
			{
				if (currentAnimatorStateInfo.IsName("Base Layer.SoccerPassHeavy"))
				{
					if (currentAnimatorStateInfo.normalizedTime > 0.5f)
					{
						// The handoff happens past half the animation. Because ff leaves Goalkick
						// at the same moment, it fires once per kick.
						this.ff = foot.Runne;
						this.team.Shoot(base.gameObject);
						this.team.Set_All(foot.Runne);
					}
				}
				else
				{
					this.meca.Play("SoccerPassHeavy");
				}
			}
			else if (this.ff == foot.Penalty)
			{
			}
			else if (this.ff == foot.Special)
			{
			}
			else if (this.ff == foot.Touche)
			{
				if (currentAnimatorStateInfo.IsName("Base Layer.SoccerKeeperThrow"))
				{
					if (currentAnimatorStateInfo.normalizedTime > 0.5f)
					{
						this.team.passe(base.gameObject);
						this.ff = foot.Runne;
						this.team.Set_All(foot.Runne);
					}
				}
				else
				{
					this.meca.Play("SoccerKeeperThrow");
				}
			}
			else if (this.ff == foot.tacle)
			{
			}
			else if (this.ff == foot.down)
			{
			}
	}

	public void SimpleRoutine()
	{
	}

	private void Move()
	{
		if (this.ballon.ready)
		{
			// animationState starts as the empty Wait, so this call does nothing until another
			// handler is assigned.
			this.animationState();
		}

		this.Distance = Vector3.Distance(base.transform.position, this.ballon.transform.position);

		Vector3 dir = this.Target.position - base.transform.position;
		dir = dir.normalized;
		float distance_target = Vector3.Distance(this.Target.position, base.transform.position);
		// Velocity is scaled by the step time. At speed 15 and a 0.02 s step, that is 0.3, and a
		// fifth of that (0.06) within 1 unit of the target.
		if (distance_target < 1f)
		{
			this.rig.velocity = dir * Time.deltaTime * this.speed / 5f;
		}
		else
		{
			this.rig.velocity = dir * Time.deltaTime * this.speed;
		}
		// Speed is measured from the position change since the last call. last_pos starts at
		// Vector3.zero, so the first call measures from the origin.
		this.calcul_velocity = (base.transform.position - this.last_pos) / Time.deltaTime;
		this.Magnitude = this.calcul_velocity.magnitude;
		this.last_pos = base.transform.position;
		// The animator speed eases toward the measured magnitude. At a 0.02 s step it closes 70%
		// of the gap each call.
		this.meca.SetFloat(this.str, Mathf.Lerp(this.meca.GetFloat(this.str), this.Magnitude, Time.deltaTime * 35f));
		this.meca.SetFloat("Horizontal", this.rig.velocity.x);
		this.meca.SetFloat("Vertical", this.rig.velocity.z);
	}

	public void TryJump()
	{
		Vector3 ball_pos = this.ballon.transform.position;
		Vector3 my_pos = base.transform.position;
		ball_pos.y = 0f;
		my_pos.y = 0f;
		this.Distance = Vector3.Distance(ball_pos, my_pos);
		// A jump needs the team ready, the ball within 75 units on the ground plane, and
		// possession held by a player of another team. Ontime then blocks a repeat for 1.25 s.
		if (this.team.ready && this.Distance < 75f)
		{
			if (this.team.WhoPlay.int_team != this.int_team && this.team.WhoPlay !=this )
            {
				if (!this.Ontime)
				{

					Debug.Log("TRY JUMMP");

					this.meca.Play("CheerJump");
					Vector3 pos_jump = this.check_jump();
					pos_jump.y = 0f;
					// The target makes one 0.5 s jump of power 300 to the chosen point, and Move
					// then pulls the player after it.
					this.Target.DOJump(pos_jump, 300f, 1, 0.5f, false);
					this.Ontime = true;
					base.Invoke("after", 1.25f);
				}
			}
		}
	}
}
