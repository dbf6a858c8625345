/*
 * Analytics sink that starts a session, sets a user id, and sends named events, optionally with
 * string arguments, plus purchase and main hall level events.
 */
using System.Collections.Generic;

namespace SollaRix.Client.Analytics
{
    public interface IStatistics
    {
        void StartSession();
        void SetUserId( string id );
        void SendEvent( string name );
        void SendEvent( string name, Dictionary<string, string> dic );
        void SendBusinessEvent( string product, string price, string currency, int amount );
        void SendMainHallLevelEvent( int level );
    }
}
