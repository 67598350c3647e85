using System;

namespace Wellezo.Core.Util
{
    /// <summary>
    /// Runs actions on the thread that owns the game's objects.
    /// </summary>
    public interface IThreadDispatcher
    {
        void Invoke(Action action);

        ITimer StartTimer(float delaySeconds, Action action);

        IHeartBeat GenerateHeartBeat();
    }

    /// <summary>
    /// A started timer that runs its action once its delay has passed.
    /// </summary>
    public interface ITimer
    {
        void Cancel();

        void RestartWithTime(float newTime);
    }

    /// <summary>
    /// Raises HeartBeat once a frame until it is disposed.
    /// </summary>
    public interface IHeartBeat : IDisposable
    {
        event Action HeartBeat;
    }
}
