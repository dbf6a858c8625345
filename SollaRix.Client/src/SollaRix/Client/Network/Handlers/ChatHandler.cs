/*
 * Carries chat both ways on Channels.Chat. SendMessage and GetChatHistory send requests, and
 * OperationResponse turns both live NewMessage pushes and GetAllChat history into MessageReceived
 * events, one per message. SendMessage replies and sub-ops without a case are read and dropped.
 */
using System;
using Lidgren.Network;
using SollaRix.Services.Containers.Chat;
using SollaRix.Services.Enums.Chat;
using SollaRix.Services.Enums.Network;
using SollaRix.Client.Extensions;

namespace SollaRix.Client.Network.Handlers
{
	public sealed class ChatHandler : INetworkHandler
	{
		OperationTypes INetworkHandler.OperationType { get { return OperationTypes.Chat; } }

		public event Action<ChatMessageContainer> MessageReceived;

		void INetworkHandler.OperationResponse(NetIncomingMessage inc)
		{
			var op = (ChatOpTypes)inc.ReadByte();

			try
			{
				switch (op)
				{
					case ChatOpTypes.NewMessage:
					{
						var container = NetworkLogic.GetObject<ChatMessageContainer>(inc);

						MessageReceived.SafeInvoke(container);	
					} break;
					case ChatOpTypes.GetAllChat:
					{
						var container = NetworkLogic.GetObject<ChatMessagesListContainer>(inc);

						// A result other than Ok sends a new history request and raises nothing,
						// and a null list also raises nothing. History messages reach subscribers
						// through the same event as live ones, in list order.
						if (container.OpResult != OperationResult.Ok)
						{
							GetChatHistory();
							return;
						}

						var messages = container.ChatMessageContainerList;
						if (messages == null)
						{
							return;
						}

						foreach (var message in messages)
						{
							MessageReceived.SafeInvoke(message);
						}
					} break;

					case ChatOpTypes.SendMessage: break;
				}
			}
			catch (Exception ex)
			{
				NetworkLog.HandlerException(op, ex);
			}
		}

		public void SendMessage(string message)
		{
			var c = new ChatMessageContainer { ChatMessage = message };

			NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.Chat, (byte)ChatOpTypes.SendMessage, c, Channels.Chat);
		}

		public void GetChatHistory()
		{
			// The container is empty; only the GetAllChat sub-op marks this as a history request.
			var c = new ChatMessageContainer {};

			NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.Chat, (byte)ChatOpTypes.GetAllChat, c, Channels.Chat);
		}
	}
}
