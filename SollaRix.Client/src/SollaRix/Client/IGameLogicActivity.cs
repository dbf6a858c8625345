/*
 * Game logic activity with a start call, an update call and a stop call.
 */
namespace SollaRix.Client
{
    public interface IGameLogicActivity
    {
        void Start();
        void Update();
        void Stop();
    }
}
