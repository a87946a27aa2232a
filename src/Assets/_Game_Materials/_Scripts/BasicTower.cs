using UnityEngine;

public class BasicTower : Tower
{

    private float t = 0;
    public BasicTower SkullShooter;
    public RaycastHit hit;
    public LayerMask mask;

    private TargetingTower ObjectToRotate;

    public BasicTower() : base(3, 3)
    {
    }

    private void Start()
    {
        ObjectToRotate = gameObject.GetComponent<TargetingTower>();
        SkullShooter = new BasicTower();
    }

    private void Update()
    {

        if (ObjectToRotate.isTargeting)
        {
            if (ObjectToRotate.Target != null) 
            {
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
            ObjectToRotate.Target.SendMessage("TakeDamage", (int)SkullShooter.EffectValue);
    }
}
