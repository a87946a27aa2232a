/*
 * Base for towers: holds the effect strength and its period in seconds, both set through the
 * constructor.
 */
using UnityEngine;

public class Tower : MonoBehaviour
{

    public float EffectValue;
    public float EffectInterval;

    public Tower(float effectValue, float effectInterval)
    {
        EffectValue = effectValue;
        EffectInterval = effectInterval;
    }
}
