/*
 * Holds a map in its earliest layout, with buildings, tiles and traps all as Tile arrays, plus way
 * points, start position, size and skybox. It also carries IContainer's map name, debug message
 * and operation result. Adding or removing a public member can shift the implicit protobuf tags of
 * the others.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.MapFormats.v1
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public sealed class Map : IContainer
    {
        public Tile[] Buildings;

        public Tile[] Tiles;

        public Tile[] Traps;

        public Pointer[] WayPoints;

        public IntVector2 StartPosition;

        public IntVector2 Size;

        public string SkyboxType;

        #region Implementation of IContainer

        public string MapName { get; set; }

        string debugMessage;
        public string DebugMessage { get { return debugMessage; } set { debugMessage = value; } }
        Enums.Network.OperationResult opResult;
        public Enums.Network.OperationResult OpResult { get { return opResult; } set { opResult = value; } }

        #endregion
    }
}
