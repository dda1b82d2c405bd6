/*
 * Something ticked with elapsed seconds, as TimerManager does.
 */
namespace General.Interface
{
    public interface ITimer
    {
        void Tick(float time);
    }
}
