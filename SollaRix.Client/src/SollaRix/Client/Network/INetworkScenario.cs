namespace SollaRix.Client.Network
{
    /// <summary>
    /// A chain of requests that NetworkLogic starts with itself and stops with itself.
    /// </summary>
    public interface INetworkScenario
    {
        void Start();

        void Stop();
    }
}
