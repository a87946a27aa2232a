/*
 * Slowing tower: layer-7 objects entering its trigger receive AdjustSpeed(-0.4), a 40% slowdown,
 * and receive AdjustSpeed(0.4) on leaving, which restores their speed.
 */
using UnityEngine;

public class GhostTower : Tower
{
    public SphereCollider rangeCollider;
    public int range;
    private GhostTower thisTower;

    public GhostTower() : base(0.4f, 0)
    {
    }

    private void Start()
    {
        thisTower = new GhostTower();
        // The trigger radius comes from the inspector range field.
        rangeCollider.radius = range;
    }

    private void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.layer == 7)
        {
            collision.gameObject.SendMessage("AdjustSpeed", -thisTower.EffectValue);
        }
    }

    private void OnTriggerExit(Collider collision)
    {
        if (collision.gameObject.layer == 7)
        {
            collision.gameObject.SendMessage("AdjustSpeed", thisTower.EffectValue);
        }
    }

}
