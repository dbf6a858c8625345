using System;
using ProtoBuf;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

/// <summary>
/// Контейнер ресурса, который можно спарсить в другие платформы
/// </summary>
namespace SollaRix.Services.Containers.Raid.Replay
{
    /// <summary>
    /// Public fields are serialized as well as the properties. Field numbers follow the
    /// alphabetical order of all public members.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class ReplayResourcesItemContainer : IContainer
    {
        /// <summary>
        /// Тип ресурса
        /// </summary>
        public ResourceTypes ResourceType;

        /// <summary>
        /// Количество ресурса
        /// </summary>
        public int ResourceAmount;

        /// <summary>
        /// Позиция кучи
        /// </summary>
        public IntVector2 Position;

        /// <summary>
        /// Угол поворота кучи
        /// </summary>
        public byte Rotation;

        /// <summary>
        /// Id владельца ресурса
        /// </summary>
        public int OwnerCatalogId;

        /// <summary>
        /// Id владельца на клиенте
        /// </summary>
        public int OwnerClientId;

        /// <summary>
        /// Тип раскладки
        /// </summary>
        public string LayoutType;

        #region IContainer реализация

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion
    }
}
