/*
 * Placed map object with an id, a position, a one-byte rotation and a type name, serialized by
 * protobuf through its public fields.
 */
using System;
using ProtoBuf;
namespace SollaRix.Services
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public struct Structure
    {
        public ushort      Id;
        public IntVector2  Position;
        public byte        Rotation;
        public String      Type;

        /// <summary>
        /// Copies a Tile's position, rotation and type; Tile has no id, so Id starts at 0.
        /// </summary>
        public Structure(Tile tile)
        {
            Id       = 0;
            Position = tile.Position;
            Rotation = tile.Rotation;
            Type     = tile.Type;
        }
    }
}
