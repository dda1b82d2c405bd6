/*
 * Timed effect with a value, a duration and a countdown driven by Tick. While time remains, each
 * Tick raises OnTickEvent, subtracts the elapsed time and runs the OnTick hook. When the countdown
 * reaches zero, Tick raises OnEndEvent and runs OnTickEnd. Subclasses set _type, which also
 * selects the effect's EffectData, and override the hooks; Restart refills the countdown.
 */
using FishNet.Object;
using General;
using General.GameData;
using General.Interface;
using System;
using UnityEngine;


[Serializable]
public class Effect : ITimer
{
    [SerializeField] protected EffectType _type;

    public NetworkObject EnemyWhoInvoke { get; private set; }

    public EffectType Type
    {
        get => _type;
    }

    public float Duration { get; private set; }

    public int Value { get; private set; }

    /// <summary>
    /// Null when no entry in the constants has this type.
    /// </summary>
    public EffectData Data => GeneralFunc.Instance.Const.Effects.Find(x => x.EffectType == _type)?.EffectData;

    public float DurationCurrent { get; private set; }

    public event Action<Effect> OnTickEvent;

    public event Action<Effect> OnEndEvent;

    public Effect(int value, float duration)
    {
        Value = value;
        Duration = duration;


        DurationCurrent = Duration;
    }


    public Effect(int value, float duration, NetworkObject enemyWhoInvoke)
    {
        Value = value;
        Duration = duration;

        DurationCurrent = Duration;

        EnemyWhoInvoke = enemyWhoInvoke;
    }

    public void Tick(float time)
    {
        // A finished effect ignores further Tick calls, so the end fires once per run until
        // Restart.
        if (DurationCurrent <= 0)
        {
            return;
        }

        OnTickEvent?.Invoke(this);

        // Example: duration 1 ticked by 0.4 leaves 0.6, then 0.2, then -0.2, so the third call
        // raises the end. The tick event fired before each subtraction, three times in all.
        DurationCurrent -= time;

        OnTick();

        // Check End
        if (DurationCurrent <= 0)
        {
            OnEndEvent?.Invoke(this);

            OnTickEnd();
        }
    }

    public virtual void OnTick()
    {
        
    }

    public virtual void OnTickEnd()
    {

    }

    public void Restart()
    {
        // Refilling to full lets a finished effect run again, since Tick only stops while the
        // countdown is at or below zero.
        DurationCurrent = Duration;

        OnRestart();
    }

    protected virtual void OnRestart()
    {

    }

}
