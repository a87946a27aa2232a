/*
 * Enemy that walks a chain of GameSpaceNodes from its spawn node, moving in a straight line
 * between consecutive node positions, and then reports its end to GameManager. EnemySpawn must run
 * first to set the current segment. Dying from damage pays KillReward, while reaching the last
 * node costs the base Damage lives.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public int KillReward = 1;
    public int Health = 2;
    public int Damage = 1;
    public float speedModifier = 1;

    public Rigidbody rb;
    private GameSpaceNode fromNode;
    private GameSpaceNode toNode;

    private float t;
    private float dist;

    public void EnemySpawn(GameSpaceNode SpawnNode)
    {
        fromNode = SpawnNode;
        toNode = fromNode.NextGameNode;
        UpdateDist();
    }

    private void Update()
    {
        if(fromNode != null)
        {
            // t is progress along the segment from 0 to 1. Dividing by the segment length keeps
            // the speed constant in units per second, so a 4-unit segment at speedModifier 1 takes
            // 4 seconds.
            t += Time.deltaTime * speedModifier / dist;

            if(toNode != null)
            {
                rb.MovePosition(Vector3.Lerp(fromNode.MyNode.nodePosition, toNode.MyNode.nodePosition, Mathf.Clamp01(t)));

                if (t >= 1)
                {
                    TimerReset();
                }
            }
        }
    }

    public void TakeDamage(int damage)
    {
        // Hits are ignored once the enemy is dead or past its final node, so one enemy cannot
        // report its death twice.
        if (Health <= 0 || toNode == null)
        {
            return;
        }

        Health -= damage;

        if (Health <= 0)
        {
            Die();
        }

    }

    public void AdjustSpeed(float modifier)
    {
        // Negative values slow the enemy and the matching positive value undoes it:
        // AdjustSpeed(-0.4) turns 1 into 0.6, and AdjustSpeed(0.4) then divides 0.6 by 0.6, giving
        // 1 again.
        if(modifier < 0)
        {
            speedModifier *= 1 + modifier;
        }
        else
        {
            speedModifier /= 1 - modifier;
        }
    }

    private void Die()
    {
        // Health still above zero here means the path ended rather than the enemy being killed.
        if (Health <= 0)
        {
            Destroy(gameObject);
            GameManager.Instance.EnemyDeath(KillReward);
        }
        else
        {
            Destroy(gameObject);
            GameManager.Instance.BaseDamage(Damage);
        }
        
    }

    private void TimerReset()
    {
        t = 0;
        fromNode = toNode;
        toNode = toNode.NextGameNode;
        if (toNode != null)
        {
            UpdateDist();
        }
        else
        {
            Die();
        }
    }

    private void UpdateDist()
    {
        dist = Vector3.Distance(fromNode.MyNode.nodePosition, toNode.MyNode.nodePosition);
    }
}
