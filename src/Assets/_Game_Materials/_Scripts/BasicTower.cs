/*
 * Attack tower that, while its TargetingTower component holds a target, sends that target a
 * TakeDamage message for 3 damage every 3 seconds.
 */
using UnityEngine;

public class BasicTower : Tower
{

    private float t = 0;
    public BasicTower SkullShooter;
    public RaycastHit hit;
    public LayerMask mask;

    private TargetingTower targetScript;

    public BasicTower() : base(3, 3)
    {
    }

    private void Start()
    {
        targetScript = gameObject.GetComponent<TargetingTower>();
        // Damage and interval are read from this constructed instance, which carries the base(3,
        // 3) values.
        SkullShooter = new BasicTower();
    }

    private void Update()
    {

        if (targetScript.isTargeting)
        {
            if (targetScript.Target != null) 
            {
                // The timer only advances while a target is present.
                t += Time.deltaTime;

                if (t >= SkullShooter.EffectInterval)
                {
                    t = 0;
                    Attack();
                }
            }
        }
    }

    private void Attack()
    {
            targetScript.Target.SendMessage("TakeDamage", (int)SkullShooter.EffectValue);
    }
}
