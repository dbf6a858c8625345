/*
 * Game logic that accepts a coroutine, given as an enumerator, to run.
 */
using System.Collections;

namespace SollaRix
{
    public interface IGameLogic
    {
        void AddCoroutine(IEnumerator coroutine);
    }
}
