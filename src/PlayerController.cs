/*
 * Drives the local player's tornado, built on Stats. When another tornado kills the player,
 * TimerDeath hides the name, stops and clears the particles, and starts a visible countdown that
 * Update advances while the player is dead. StopTimer reverses all of that and restarts the
 * particles. It runs when the countdown ends, and it is also called from LoseCircle. Level-ups
 * also push the camera offset outward.
 */
using UnityEngine;

public class PlayerController : Stats
{
	public Camera cam;

	public float deathTimer = 5f;

	private CameraController camController;

	private float deathTempTimer;

	private bool timerStart;

	public TextMesh dieTextTimer;

	protected override void Start()
	{
		base.Start();
		if (cam == null)
		{
			cam = Camera.main;
		}
		camController = cam.GetComponent<CameraController>();
		// The name comes from the GameManager singleton, so that object must exist before Start
		// runs.
		playerName = GameManager.singleton.PlayerName;
		playerNameText.text = playerName;
	}

	private void Update()
	{
		if (isDead)
		{
			if (timerStart)
			{
				Timer();
			}
		}
	}

	private void MoveTo()
	{
		if (Input.GetMouseButton(0))
		{
			agent.SetDestination(targetPos);
		}
		else
		{
			agent.SetDestination(transform.position);
		}
	}

	private void Move()
	{
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray, out var hitInfo))
		{
			targetPos = hitInfo.point;
		}
	}

	private void SetTargetPlayer()
	{
		// Any other living object tagged Enemy within playerDieDistance counts as a kill, and its
		// tornado is stopped.
		for (int i = 0; i < GameManager.singleton.playersOnScene.Count; i++)
		{
			if (!(GameManager.singleton.playersOnScene[i] == this) && !GameManager.singleton.playersOnScene[i].isDead)
			{
				float distance = Vector3.Distance(transform.position, GameManager.singleton.playersOnScene[i].transform.position);
				if (distance <= playerDieDistance && GameManager.singleton.playersOnScene[i].transform.CompareTag("Enemy"))
				{
					dieCount++;
					GameManager.singleton.playersOnScene[i].GetComponent<EnemyTornadoController>().StopTornado();
				}
			}
		}
	}

	private void Timer()
	{
		// The check comes before the decrement, so StopTimer runs on the first frame after the
		// remaining time reaches zero or below.
		if (deathTempTimer <= 0f)
		{
			StopTimer();
			return;
		}
		deathTempTimer -= Time.deltaTime;
		UpdateText();
	}

	private void UpdateText()
	{
		// The label is cast to int, which cuts off the fraction. For example, 4.7 seconds shows as
		// 4, and a slightly negative value shows as 0.
		dieTextTimer.text = ((int)deathTempTimer).ToString();
	}

	public override void UpdateSize()
	{
		base.UpdateSize();
		// The base call has already grown the tornado. Here x is kept while y and z are multiplied
		// by multiplyCoef, so the camera moves up and back with each level.
		Vector3 offset = new Vector3(camController.offset.x, camController.offset.y * camController.multiplyCoef, camController.offset.z * camController.multiplyCoef);
		camController.offset = offset;
	}

	public void TimerDeath()
	{
		// Setting isDead first lets Update run the countdown, and it also stops CheckObjects from
		// capturing anything while dead.
		isDead = true;
		dieTextTimer.gameObject.SetActive(true);
		tornadoParticleInside.time = 10f;
		tornadoParticle.time = 10f;
		tornadoParticleGround.time = 50f;
		tornadoParticleInside.Clear();
		tornadoParticle.Clear();
		tornadoParticleGround.Clear();
		playerNameText.gameObject.SetActive(false);
		tornadoParticleInside.Stop();
		tornadoParticle.Stop();
		tornadoParticleGround.Stop();
		// The countdown restarts from deathTimer each time, 5 seconds by default.
		deathTempTimer = deathTimer;
		timerStart = true;
		UpdateText();
	}

	public void StopTimer()
	{
		dieTextTimer.gameObject.SetActive(false);
		timerStart = false;
		isDead = false;
		playerNameText.gameObject.SetActive(true);
		UIManager.singleton.HidePanelDeath();
		StartTornado();
	}
}
