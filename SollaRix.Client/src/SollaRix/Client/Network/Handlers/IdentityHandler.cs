/*
 * Sends the player's identity requests (login, logout, profile fetch and update, push token) to
 * the server and turns the matching replies back into events. Each request method fills a
 * container and passes it to NetworkLogic.SendToServer with the Identity operation byte and its
 * own IdentityOpType byte. When the reply arrives, OperationResponse reads that same sub-operation
 * byte, deserializes the container type that operation uses and raises the event for it. Platform
 * and Version are public fields read only by Login, so they must be set before Login is called.
 */
using System;
using Lidgren.Network;
using SollaRix.Client.Extensions;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.Credentials;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Client.Network.Handlers
{
    /// <summary>
    /// Обработчик операций связанных с идентификацией пользователя
    /// </summary>
    public sealed class IdentityHandler : INetworkHandler
    {
        /// <summary>
        /// Тип операции
        /// </summary>
        OperationTypes INetworkHandler.OperationType { get { return OperationTypes.Identity; } }
        /// <summary>
        /// Платформа
        /// </summary>
        public Platform Platform;
        /// <summary>
        /// Версия приложения
        /// </summary>
        public string Version = string.Empty;

        /// <summary>
        /// Expects the message to be positioned at a one-byte IdentityOpType followed by the
        /// serialized container. That byte picks which container type GetObject reads, so the byte
        /// and the payload must agree. Unlike the other handlers, this method has no exception
        /// handling, so a failure while reading propagates to its caller.
        /// </summary>
        void INetworkHandler.OperationResponse(NetIncomingMessage inc)
        {
            var id = (IdentityOpType)inc.ReadByte();
            switch (id)
            {
                case IdentityOpType.Profile:
                    var getCredentialsContainer = NetworkLogic.GetObject<PlayerContainer>(inc);
                    // ValidateOpResult is given the reply before the event fires. This switch
                    // never branches on the result itself, so subscribers also receive failed
                    // replies and must check OpResult themselves.
                    NetworkLog.ValidateOpResult(getCredentialsContainer, id);
                    GetPlayerDataResponse.SafeInvoke(getCredentialsContainer);
                    break;
                case IdentityOpType.Login:
                    var loginContainer = NetworkLogic.GetObject<IdentityContainer>(inc);
                    NetworkLog.ValidateOpResult(loginContainer, id);
                    LoginResponse.SafeInvoke(loginContainer);
                    break;
                case IdentityOpType.Logout:
                    var logoutContainer = NetworkLogic.GetObject<IdentityContainer>(inc);
                    NetworkLog.ValidateOpResult(logoutContainer, id);
                    LogoutResponse.SafeInvoke(logoutContainer);
                    break;
                case IdentityOpType.UpdateProfile:
                    var updateProfileContainer = NetworkLogic.GetObject<UpdateProfileContainer>(inc);
                    NetworkLog.ValidateOpResult(updateProfileContainer, id);
                    UpdateProfileResponse.SafeInvoke(updateProfileContainer);
                    break;
                case IdentityOpType.SetPushToken:
                    // The reply to SetPushNotificationsDeviceToken comes back as a
                    // SetPushTokenContainer, not the IdentityContainer used by login and logout.
                    var identityConnegtainer = NetworkLogic.GetObject<SetPushTokenContainer>(inc);
                    NetworkLog.ValidateOpResult(identityConnegtainer, id);
                    SetPushNotificationsDeviceTokenResponse.SafeInvoke(identityConnegtainer);
                    break;
                default:
                    // Any other sub-operation byte is still read as an IdentityContainer so that
                    // its DebugMessage can be logged. No event is raised for it.
                    var identityContainer = NetworkLogic.GetObject<IdentityContainer>(inc);
                    NetworkLog.Log($"Identity: {identityContainer.DebugMessage}");
                    break;
            }
        }

        #region Delegates
        /// <summary>
        /// Ответ на запрос входа
        /// </summary>
        public event Action<IdentityContainer> LoginResponse;
        /// <summary>
        /// Ответ на запрос выхода
        /// </summary>
        public event Action<IdentityContainer> LogoutResponse;
        /// <summary>
        /// Ответ на запрос информации об игроке
        /// </summary>
        public event Action<PlayerContainer> GetPlayerDataResponse;
        /// <summary>
        /// Ответ на запрос обновления профиля
        /// </summary>
        public event Action<UpdateProfileContainer> UpdateProfileResponse;
        /// <summary>
        /// Ответ на установку идентификатора мобильного устройства для Push-уведомлений
        /// </summary>
        public event Action<SetPushTokenContainer> SetPushNotificationsDeviceTokenResponse;
        #endregion

        #region Methods
        /// <summary>
        /// Авторизоваться на сервере
        /// </summary>
        /// <param name="deviceId">Идентификатор устройства/пользователя (не меняется)</param>
        public void Login(string deviceId)
        {
            // Login is the only request that carries Platform and Version. Whatever those fields
            // hold at call time is sent, including the empty-string default of Version if it was
            // never set.
            var identityContainer = new IdentityContainer
            {
                DeviceId = deviceId,
                Platform = Platform,
                ClientVersion = Version,
            };
            // Identity requests use the ordered reliable method without an explicit channel,
            // unlike the other handlers, which pass Channels.World.
            NetworkLogic.SendToServer(
                NetDeliveryMethod.ReliableOrdered,
                (byte)OperationTypes.Identity,
                (byte)IdentityOpType.Login,
                identityContainer);
        }

        /// <summary>
        /// Установить идентификатор устройства для отправки Push-уведомлений
        /// </summary>
        public void SetPushNotificationsDeviceToken(string token, string deviceId)
        {
            // Both strings come straight from the caller, and nothing here checks them for null or
            // empty. Like the other identity requests, this one is sent without a channel
            // argument.
            var tokenContainer = new SetPushTokenContainer
                                     {
                DeviceId    = deviceId,
                PushToken  = token
            };
            NetworkLogic.SendToServer(
                NetDeliveryMethod.ReliableOrdered,
                (byte)OperationTypes.Identity,
                (byte)IdentityOpType.SetPushToken,
                tokenContainer);
        }

        /// <summary>
        /// Получить информацию об игроке
        /// </summary>
        public void GetPlayerData()
        {
            // The profile request carries an empty IdentityContainer because the sub-operation
            // byte alone says what is asked. The reply is read as a PlayerContainer, not an
            // IdentityContainer.
            var container = new IdentityContainer();
            NetworkLogic.SendToServer(
                NetDeliveryMethod.ReliableOrdered,
                (byte)OperationTypes.Identity,
                (byte)IdentityOpType.Profile,
                container);
        }

        /// <summary>
        /// Обновить сведения об учётной записи
        /// </summary>
        public void UpdateProfile(int playerId, string login, int profileState)
        {
            // profileState is passed through as a plain int with no range check here. The reply is
            // read back as an UpdateProfileContainer.
            var container = new UpdateProfileContainer
            {
                Id = playerId,
                Login = login,
                ProfileState = profileState
            };
            NetworkLogic.SendToServer(
                NetDeliveryMethod.ReliableOrdered,
                (byte)OperationTypes.Identity,
                (byte)IdentityOpType.UpdateProfile,
                container);
        }

        /// <summary>
        /// Выйти
        /// </summary>
        /// <param name="id">Идентификатор игрока</param>
        public void Logout(int id)
        {
            // Logout identifies the player by numeric id, whereas Login uses the device id. The
            // reply is routed to LogoutResponse.
            var identityContainer = new IdentityContainer
            {
                Id = id,
            };
            NetworkLogic.SendToServer(
                NetDeliveryMethod.ReliableOrdered,
                (byte)OperationTypes.Identity,
                (byte)IdentityOpType.Logout,
                identityContainer);
        }
        #endregion
    }
}
