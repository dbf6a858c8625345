/*
 * Map layout with the same field types as v2Migration, except that the name field is MapName;
 * tiles remain Tile arrays while traps and buildings are Structure arrays.
 */
using System;
using ProtoBuf;

namespace SollaRix.Services.MapFormats.v3
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public sealed class Map
    {
        public String       MapName;
        public IntVector2   Size;
        public IntVector2   StartPosition;
        public String       SkyboxType;
        public Tile[]       Tiles;
        public Structure[]  Traps;
        public Structure[]  Buildings;
        public Pointer[]    WayPoints;
    }
}
