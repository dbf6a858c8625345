/*
 * Declares a pair of calls that remember states and later restore them.
 */
namespace Assets.Scripts.Client.Tutorial
{
    interface IStateHolder
    {
        void RememberStates();
        void RestoreStates();
    }
}
