/*
 * Obsolete map layout that stores tiles, traps and buildings all as Structure arrays, alongside
 * name, size, start position, skybox and way points.
 */
using ProtoBuf;
using System;

namespace SollaRix.Services.MapFormats.v4
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    [Obsolete]
    public sealed class Map
    {
        public string      Name;
        public IntVector2  Size;
        public IntVector2  StartPosition;
        public string      SkyboxType;
        public Structure[] Tiles;
        public Structure[] Traps;
        public Structure[] Buildings;
        public Pointer[]   WayPoints;
    }
}
