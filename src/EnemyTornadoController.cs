/*
 * Runs a bot tornado. It takes a random colour, picks a random prop from
 * GameManager.singleton.allObjectOnScene and steers its NavMesh agent there each frame, dropping
 * the pick when the prop is already being pulled in or outranks it. StopTornado stops its three
 * particle systems, hides its name and marks it dead. Update then runs Timer until timeToRessurect
 * has elapsed, and StopTimer revives it through StartTornado. When the level is complete, it holds
 * still.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class EnemyTornadoController : Stats
{
    [Header("Timer")]
    public float timeToRessurect;
    float tempTime;
    bool timerApply;

    [Header("Detect")]
    public Transform target;
    public Transform enemyTarget;
    public float detectDistance = 15f;
    public float range = 10;
    protected override void Start()
    {
        base.Start();
        SetRandColor();
        // base.Start runs first; the kill distance is the agent's stopping distance plus 5, so a
        // stopping distance of 2 gives 7.
        playerDieDistance = agent.stoppingDistance + 5f;
        needScore = 25;
        SetTarget();
    }

    void SetRandColor()
    {
        Color c;
        // Five equal bands of 20 over 0 to 99, so each colour has a one in five chance.
        int rand = Random.Range(0, 100);
        if (rand < 20)
        {
            c = Color.red;
        }
        else if (rand >= 20 && rand < 40)
        {
            c = Color.yellow; 
        }
        else if (rand >= 40 && rand < 60)
        {
            c = Color.blue;
        }
        else if (rand >= 60 && rand < 80)
        {
            c = Color.black;
        }
        else
        {
            c = Color.green;
        }

        var main = tornadoParticle.main;
        main.startColor = c;
        // Clearing removes particles already emitted in the old colour.
        tornadoParticle.Clear();

        var mainIn = tornadoParticleInside.main;
        mainIn.startColor = c;
        tornadoParticleInside.Clear();

        var mainGr = tornadoParticleGround.main;
        mainGr.startColor = c;
        tornadoParticleGround.Clear();

        SetRandomPoint();
    }
    // Update is called once per frame
    void Update()
    {
        // Checked first, so a finished level stops both movement and the revive timer.
        if (GameManager.singleton.levelComplite)
        {
            targetPos = transform.position;
            target = transform;
            return;
        }
        if(isDead)
        {
            Timer();
        }
        else
        {
            if (this != null)
                Move();
        }
    }

    public void SetTarget(Transform _target)
    {
        target = _target;
    }

    private void Move()
    {
        // A null target only triggers a new pick; movement resumes next frame if the pick
        // succeeded.
        if(target == null)
        {
            SetTarget();
            return;
        }
        if(target.GetComponent<EnemyDestroyer>())
        {
            if((target.GetComponent<EnemyDestroyer>().isAround ||
            target.GetComponent<EnemyDestroyer>().isEnterCollider ||
            target.GetComponent<EnemyDestroyer>().lvl > lvl))
            {
                // StopAllCoroutines keeps at most one delayed retarget pending. If the immediate
                // SetTarget fails, the old target stays, so this branch runs again next frame and
                // restarts the 5 second wait.
                StopAllCoroutines();
                StartCoroutine(SetTargetLater());
                SetTarget();
            }
            else
            {
                // Only targets carrying EnemyDestroyer are chased; any other target is kept but
                // not moved toward.
                agent.SetDestination(target.position);
            }
        }
       
    }

    IEnumerator SetTargetLater()
    {
        yield return new WaitForSeconds(5);
        SetTarget();
    }

    bool RandomPoint(Vector3 center, float range, out Vector3 result)
    {
        // Up to 30 random points in a sphere of the given radius are tried, each needing NavMesh
        // within 1 unit; after 30 misses, result is Vector3.zero and the method returns false.
        for (int i = 0; i < 30; i++)
        {
            Vector3 randomPoint = center + Random.insideUnitSphere * range; //random point in a sphere 
            NavMeshHit hit;
            if (NavMesh.SamplePosition(randomPoint, out hit, 1.0f, NavMesh.AllAreas)) //documentation: https://docs.unity3d.com/ScriptReference/AI.NavMesh.SamplePosition.html
            {
                result = hit.position;
                return true;
            }
        }
        result = Vector3.zero;
        return false;
    }

    void SetRandomPoint()
    {
        Vector3 directionPos = Random.insideUnitSphere * 50;

        // Samples the NavMesh up to 500 units from a random offset of at most 50 units, and
        // targetPos takes that sample's hit position.
        NavMesh.SamplePosition(transform.position + directionPos, out NavMeshHit hit, 500, NavMesh.AllAreas);

        targetPos = hit.position;
    }

    void SetTargetPlayer()
    {
        for (int i = 0; i < GameManager.singleton.playersOnScene.Count; i++)
        {
            if (GameManager.singleton.playersOnScene[i] == this || GameManager.singleton.playersOnScene[i].isDead)
                continue;
            if (GameManager.singleton.playersOnScene[i].transform.CompareTag("Player"))
            {
                float distance = Vector3.Distance(transform.position, GameManager.singleton.playersOnScene[i].transform.position);

                // Each match overwrites targetPos, so the last qualifying player in the list wins;
                // for example, with two weaker players within 15 units, it ends on the later one.
                if (distance <= detectDistance && lvl > GameManager.singleton.playersOnScene[i].lvl && !GameManager.singleton.playersOnScene[i].isDead)
                {
                    targetPos = GameManager.singleton.playersOnScene[i].transform.position;
                }
            }
        }
    }

    public virtual void StopTornado()
    {
        tornadoParticleInside.time = 50;
        tornadoParticle.time = 50;
        tornadoParticleGround.time = 50;

        tornadoParticleInside.Clear();
        tornadoParticle.Clear();
        tornadoParticleGround.Clear();

        playerNameText.gameObject.SetActive(false);

        tornadoParticleInside.Stop();
        tornadoParticle.Stop();
        tornadoParticleGround.Stop();

        // isDead is set before TimerStart, so from the next frame Update runs Timer instead of
        // Move.
        isDead = true;
        TimerStart();
    }

    /// <summary>
    /// A random pick that is null or outranks this tornado leaves target unchanged for this call.
    /// </summary>
    void SetTarget()
    {
        if(GameManager.singleton.allObjectOnScene.Count > 0)
        {
            int index = Random.Range(0, GameManager.singleton.allObjectOnScene.Count);

            if (GameManager.singleton.allObjectOnScene[index] == null || GameManager.singleton.allObjectOnScene[index].GetComponent<EnemyDestroyer>().lvl > lvl)
                return;

            target = GameManager.singleton.allObjectOnScene[index].GetComponent<Transform>();

            // A prop already caught by another tornado is discarded, leaving target null so Move
            // picks again next frame.
            if (target.GetComponent<EnemyDestroyer>().isAround || target.GetComponent<EnemyDestroyer>().isEnterCollider)
            {
                target = null;
            }
        }
    }

    protected override void TimerStart()
    {
        base.TimerStart();
        tempTime = timeToRessurect;
        timerApply = true;
        // The first Timer call subtracts one frame at once; with timeToRessurect 3, the revive
        // comes about 3 seconds later.
        Timer();
    }

    void Timer()
    {
        if (tempTime > 0)
        {
            tempTime -= Time.deltaTime;
        }
        else
        {
            StopTimer();
        }
    }

    void StopTimer()
    {
        timerApply = false;
        // Clearing isDead sends Update back to Move on the next frame.
        isDead = false;

        playerNameText.gameObject.SetActive(true);

        StartTornado();
    }
}
