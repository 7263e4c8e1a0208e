/*
 * A base for the player and enemy tornadoes. Every half second it scans a 7-unit sphere. It
 * captures props of equal or lower level by reparenting them and disabling their colliders, and it
 * kills lower-level tornadoes within 3.2 units. Each kill can add score. Crossing needScore raises
 * the level up to 4 and grows the tornado through the virtual UpdateSize.
 */
using UnityEngine;
using UnityEngine.AI;

public class Stats : MonoBehaviour
{
	protected float enemyDistanceCheck;

	protected int dieCount;

	public TextMesh playerNameText;

	public NavMeshAgent agent;

	public float speed = 0.5f;

	public float distanceRange = 5f;

	public float distanceDie = 0.5f;

	public float playerDieDistance = 1f;

	protected Vector3 targetPos;

	public int countItems;

	public string playerName;

	public float distanceDieY = 12f;

	public int lvl = 1;

	public bool isDead { get; set; }

	public float Score
	{
		get
		{
			return score;
		}
		set
		{
			score = value;
			ScoreUpdate();
		}
	}

	protected float score;

	protected float needScore = 30f;

	protected Transform childPropsParent;

	protected ParticleSystem tornadoParticle;

	protected ParticleSystem tornadoParticleInside;

	protected ParticleSystem tornadoParticleGround;

	public Transform GetChildPropsTransform()
	{
		return childPropsParent;
	}

	public int GetDieCount()
	{
		return dieCount;
	}

	protected virtual void Start()
	{
		if (agent == null)
		{
			agent = GetComponent<NavMeshAgent>();
		}
		tornadoParticle = GetComponent<ParticleSystem>();
		// The child names TornadoBorders 1, Ground and ChildProps must exist, or the lookups fail.
		tornadoParticleInside = transform.Find("TornadoBorders 1").GetComponent<ParticleSystem>();
		tornadoParticleGround = transform.Find("Ground").GetComponent<ParticleSystem>();
		childPropsParent = transform.Find("ChildProps");
		SetNameText();
		// The first scan runs half a second after Start, and then every half second.
		InvokeRepeating("CheckDist", 0.5f, 0.5f);
	}

	public void SetNameText()
	{
		if (playerNameText)
		{
			playerNameText.text = playerName;
		}
	}

	protected void CheckObjects(Vector3 center, float radius)
	{
		Collider[] colliders = Physics.OverlapSphere(center, radius);
		for (int i = 0; i < colliders.Length; i++)
		{
			if (colliders[i] == this)
			{
				continue;
			}
			// A dead tornado stops scanning the rest of the colliders.
			if (isDead)
			{
				break;
			}
			float distance = Vector3.Distance(transform.position, colliders[i].transform.position);
			// A prop already captured is skipped through isAround. Disabling its colliders also
			// keeps later overlap scans from finding it.
			if (colliders[i].CompareTag("Prop") && !colliders[i].GetComponent<EnemyDestroyer>().isAround && colliders[i].GetComponent<EnemyDestroyer>().lvl <= lvl && !isDead)
			{
				colliders[i].GetComponent<EnemyDestroyer>().destroyer = this;
				colliders[i].transform.SetParent(childPropsParent);
				colliders[i].GetComponent<EnemyDestroyer>().isAround = true;
				if (colliders[i].GetComponent<BoxCollider>())
				{
					colliders[i].GetComponent<BoxCollider>().enabled = false;
				}
				if (colliders[i].GetComponent<MeshCollider>())
				{
					colliders[i].GetComponent<MeshCollider>().enabled = false;
				}
			}
			// The distance is measured between transform positions, not collider surfaces.
			if (distance <= 3.2f)
			{
				// A player can be killed only by a strictly higher level. Killing one shows the
				// death panel and starts the victim's countdown.
				if (colliders[i].CompareTag("Player") && !colliders[i].GetComponent<Stats>().isDead && colliders[i].GetComponent<Stats>().lvl < lvl)
				{
					dieCount++;
					UIManager.singleton.ShowPanelDeath();
					colliders[i].GetComponent<PlayerController>().TimerDeath();
					if (lvl < 4)
					{
						Score += 10f;
					}
				}
				if (colliders[i].CompareTag("Enemy") && !colliders[i].GetComponent<Stats>().isDead && colliders[i].GetComponent<Stats>().lvl < lvl)
				{
					print(colliders[i].transform.name);
					dieCount++;
					UIManager.singleton.UpdateDieCountText();
					colliders[i].GetComponent<EnemyTornadoController>().StopTornado();
					if (lvl < 4)
					{
						Score += 10f;
					}
				}
			}
		}
	}

	protected void CheckDist()
	{
		CheckObjects(transform.position, 7f);
	}

	protected void ScoreUpdate()
	{
		// Setting Score to 0 goes through the setter and runs this check again, which stops
		// because 0 is below the new threshold. Thresholds run 30, then 300, then 3000, taking the
		// level from 1 to 4, which is the cap.
		if (Score >= needScore && lvl < 4)
		{
			needScore *= 10f;
			lvl++;
			Score = 0f;
			UpdateSize();
		}
	}

	protected virtual void TimerStart()
	{
	}

	protected void StartTornado()
	{
		tornadoParticleInside.Play();
		tornadoParticle.Play();
		tornadoParticleGround.Play();
	}

	public virtual void UpdateSize()
	{
		// Each level multiplies the scale by 1.5, so 1 becomes 1.5, then 2.25, then 3.375, and
		// adds 1.5 to the agent's speed.
		Vector3 scale = transform.localScale * 1.5f;
		agent.speed += 1.5f;
		if (transform.CompareTag("Player"))
		{
			// For the player, the speed of its PlayerMove component grows as well.
			GetComponent<PlayerMove>().speed += 1.5f;
		}
		transform.localScale = scale;
	}

	public float getNeedScore()
	{
		return needScore;
	}
}
