/*
 * Area tower that, while its TargetingTower has a target, deals 1 damage per second to every
 * layer-7 object inside its own trigger, using the values from its base(1, 1) constructor.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlamerDamage : Tower
{

    private FlamerDamage FlameTower;

    public TargetingTower targetScript;
    private List<GameObject> objectsWithinRange;

    private float t;

    private FlamerDamage() : base(1, 1)
    {
    }

    private void Start()
    {
        FlameTower = new FlamerDamage();
        objectsWithinRange = new List<GameObject>();
    }

    private void Update()
    {
        if (targetScript.Target != null)
        {
            if(objectsWithinRange.Count > 0)
            {
                t += Time.deltaTime;

                if (t >= FlameTower.EffectInterval)
                {
                    // Destroyed enemies can stay in the list, where they compare equal to null.
                    // They are removed before any message is sent.
                    objectsWithinRange.RemoveAll(enemy => enemy == null);
                    foreach (GameObject enemy in objectsWithinRange)
                    {
                        enemy.SendMessage("TakeDamage", (int)FlameTower.EffectValue);
                        t = 0;
                    }
                }
            }
        }
    }

        private void OnTriggerEnter(Collider collision)
    {
        // Only layer-7 colliders are tracked, the same filter the other towers use.
        if(collision.gameObject.layer == 7)
        {
            objectsWithinRange.Add(collision.gameObject);
        }
    }

    private void OnTriggerExit(Collider collision)
    {
        if (collision.gameObject.layer == 7)
        {
            objectsWithinRange.Remove(collision.gameObject);
        }
    }
}
