/*
 * Income tower: while a wave is spawning or running, it adds 3 money every 5 seconds, using the
 * values from its base(3, 5) constructor.
 */
using UnityEngine;

public class PumpkinPatch : Tower
{
    private float Timer;
    private PumpkinPatch Patch;

    public PumpkinPatch() : base(3, 5)
    {
    }

    private void Start()
    {
        Patch = new PumpkinPatch();
    }

    private void Update()
    {
        if (GameManager.gameState == GameManager.GameState.Wave || GameManager.gameState == GameManager.GameState.WaveSpawn)
        {
            // The timer pauses in other states and resumes where it stopped.
            Timer += Time.deltaTime;

            if(Timer >= Patch.EffectInterval)
            {
                Timer = 0;
                HarvestCrop();
            }
        }
    }

    public void HarvestCrop()
    {
        GameManager.Instance.MoneyEdit((int)Patch.EffectValue);
    }
}
