/*
 * Fetches encryption settings from the server: GetEncryptionConfig sends a bare
 * GetEncryptionConfig request on Channels.NoEncrypt. The reply is read with no sub-op byte,
 * validated and passed to GetEncryptionConfigResponse.
 */
using System;
using Lidgren.Network;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Enums.Network;
using SollaRix.Client.Extensions;
using UnityEngine;

namespace SollaRix.Client.Network.Handlers
{
	/// <summary>
	/// Handles messages with the OperationTypes.GetEncryptionConfig type.
	/// </summary>
	public sealed class EncryptionHandler : INetworkHandler
	{
		OperationTypes INetworkHandler.OperationType       { get { return OperationTypes.GetEncryptionConfig; } }
		public event Action<EncryptionConfigContainer> GetEncryptionConfigResponse;

		#region Network Messages
		/// <summary>
		/// Reads a message of the type OperationTypes.GetEncryptionConfig and calls the appropriate action.
		/// </summary>
		void INetworkHandler.OperationResponse(NetIncomingMessage inc)
		{
			// Any exception, including one thrown by a subscriber, is only logged through
			// Debug.LogException.
			try
			{

				var container = NetworkLogic.GetObject<EncryptionConfigContainer>(inc);
				NetworkLog.ValidateOpResult(container, OperationTypes.GetEncryptionConfig);
				GetEncryptionConfigResponse.SafeInvoke(container);
			}
			catch (Exception ex)
			{
				Debug.LogException(ex);
			}
		}
		#endregion
		
		#region SendMessages
		public void GetEncryptionConfig()
		{
			// This SendToServer overload takes the op type first and carries no sub-op byte or
			// container.
			NetworkLogic.SendToServer(OperationTypes.GetEncryptionConfig, NetDeliveryMethod.ReliableOrdered, Channels.NoEncrypt);
		}
		#endregion
	}
}
