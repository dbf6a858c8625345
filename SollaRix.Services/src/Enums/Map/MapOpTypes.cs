/*
 * Byte map operation codes; Get and Update (0, 1) are obsolete.
 */
using System;

namespace SollaRix.Services.Enums.Map
{
    public enum MapOpTypes: byte
    {
        [Obsolete]Get,
        
        [Obsolete]Update,
        
        GetPveMapsNamesNew,

        GetPveMapByNameNew,
    }
}
