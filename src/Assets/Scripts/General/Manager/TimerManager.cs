/*
 * Ticks every added timer in fixed 0.1 s steps from accumulated frame time and keeps the
 * remainder: a 0.25 s frame gives two ticks and carries about 0.05 s.
 */
using General.Interface;
using System.Collections.Generic;
using UnityEngine;

namespace General.Manager
{
    public class TimerManager : MonoBehaviour
    {
        private const float TickTime = 0.1f;

        private readonly List<ITimer> _timers = new List<ITimer>();
        private float _elapsed;

        public void Add(ITimer timer)
        {
            _timers.Add(timer);
        }

        private void Update()
        {
            for (_elapsed += Time.deltaTime; _elapsed >= TickTime; _elapsed -= TickTime)
            {
                // A copy is iterated so a Tick may add a timer without breaking the loop.
                foreach (ITimer timer in _timers.ToArray())
                    timer.Tick(TickTime);
            }
        }
    }
}
