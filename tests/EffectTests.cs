using Game.Enemy;
using General;
using General.GameData;
using General.Manager;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EffectTests
{
    private readonly EffectData _burningData = ScriptableObject.CreateInstance<EffectData>();
    private readonly EnemyHealth _enemy = new GameObject("Enemy").AddComponent<EnemyHealth>();
    private readonly TimerManager _timers = new GameObject("Timers").AddComponent<TimerManager>();

    public EffectTests()
    {
        EffectInfo burning = new EffectInfo();
        Engine.Set(burning, "_effectData", _burningData);
        Constants constants = ScriptableObject.CreateInstance<Constants>();
        Engine.Set(constants, "_effects", new List<EffectInfo> { burning });
        Engine.Set(new GameObject("GeneralFunc").AddComponent<GeneralFunc>(), "_const", constants);
    }

    private static void RunFrames(float seconds)
    {
        for (float time = 0; time < seconds; time += 0.02f) Engine.Frame(0.02f);
    }

    [Fact]
    public void BurningDealsItsValueOverItsDurationThenEnds()
    {
        EffectBurning effect = new EffectBurning(25, 2f);
        effect.Init(_enemy);
        int ends = 0;
        effect.OnEndEvent += _ => ends++;
        _timers.Add(effect);

        RunFrames(1f);
        Assert.InRange(_enemy.Health, 86, 89);
        RunFrames(2f);

        Assert.Equal(75, _enemy.Health);
        Assert.Equal(1, ends);
        Assert.Same(_burningData, effect.Data);
    }
}
