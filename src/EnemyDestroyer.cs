/*
 * Drives a prop that a tornado has caught: while isAround or isEnterCollider is set, it orbits its
 * parent and is pulled in until it is within dieRange, then it rises and shrinks until it is
 * removed and its destroyer is credited. Start fixes the range, clamps lvl and picks the score
 * from it. The flags are set from outside, and isEnterCollider latches once the prop is close
 * enough.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyDestroyer : MonoBehaviour
{
    public float dieDistance { get; set; } = 12f;
    public float distanceRange { get; set; } = 5;
    public float dieRange = 1f;
    public float scoreAdd = 5f;
    public bool isAround { get; set; }
    public bool isEnterCollider { get; set; }
    public float lvl = 1f;
    public Stats destroyer { get; set; }

    private void Start()
    {
        // Overrides any value set in the Inspector, so the pull ends 2.2 units from the parent.
        dieRange = 2.2f;

        if (lvl > 4)
        {
            lvl = 4;
        }
        // Runs after the clamp, so any lvl of 4 or more ends at 3; for example, 7 becomes 4, then
        // 3, and scores 4.
        if (lvl == 4)
        {
            lvl = 3;
        }

        if (lvl <= 1)
        {
            scoreAdd = 2;
        }
        else if (lvl == 2)
        {
            scoreAdd = 3;
        }
        else if (lvl == 3)
        {
            scoreAdd = 4;
        }
        else
        {
            scoreAdd = 5;
        }

        if (!GetComponent<BoxCollider>() && !GetComponent<MeshCollider>())
        {
            gameObject.AddComponent<BoxCollider>();
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (isAround || isEnterCollider)
        {
            // Needs a parent: the prop spins around it at 160 degrees per second about the world
            // up axis.
            transform.RotateAround(transform.parent.position, Vector3.up, -160 * Time.deltaTime);
        }
        if (isAround)
        {
            DistanceToTargetCheck();
        }
    }

    void DistanceToTargetCheck()
    {
        float distance = Vector3.Distance(transform.position, transform.parent.position);

        if(isEnterCollider)
        {
            MoveToUpTornado();
        }

        // Once inside dieRange, isEnterCollider is set and is never cleared here, so later frames
        // skip the pull and only rise.
        if(distance > dieRange && !isEnterCollider)
        {
            MoveToTarget();
        }
        else
        {
            isEnterCollider = true;
        }
    }

    void MoveToUpTornado()
    {
        transform.position = Vector3.MoveTowards(transform.position, Vector3.up * 10000, 10 * Time.deltaTime);
        transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(0.1f, 0.1f, 0.1f), 1.5f * Time.deltaTime);
        // localPosition is measured from the parent, so removal happens 5 units above it.
        if (transform.localPosition.y >= 5)
        {
            DestroyEnemy();
        }
    }

    void MoveToTarget()
    {
        transform.position = Vector3.MoveTowards(transform.position, transform.parent.position, 6f * Time.deltaTime);
    }

    public void DestroyEnemy()
    {
        GameManager.singleton.allObjectOnScene.Remove(gameObject);
        // With no destroyer, the prop is still removed from the list and destroyed, but nobody
        // scores.
        if(destroyer != null)
        {
            destroyer.Score += scoreAdd;
            if(destroyer.transform.CompareTag("Player"))
                UIManager.singleton.UpdateScore();
            destroyer.countItems ++;
        }
        Destroy(gameObject);
    }
}
