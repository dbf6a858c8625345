/*
 * Map layout in which buildings and traps are Structure arrays while tiles stay Tile arrays; it
 * has no container members.
 */
using System;
using ProtoBuf;

namespace SollaRix.Services.MapFormats.v2Migration
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public sealed class Map
    {
        public string       Name;
        public IntVector2   Size;
        public IntVector2   StartPosition;
        public string       SkyboxType;
        public Structure[]  Buildings;
        public Tile[]       Tiles;
        public Structure[]  Traps;
        public Pointer[]    WayPoints;
    }
}
