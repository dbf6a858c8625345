/*
 * Exchanges event-list data with the server. GetEvents and CheckAsViewed send requests under
 * OperationTypes.Events, and OperationResponse reads an EventOpTypes byte, deserializes a list or
 * item container, runs ValidateOpResult and raises the matching event. None of these operations go
 * through NetworkLogic.Proxy, so repeated calls each send a message.
 */
using System;
using Lidgren.Network;
using SollaRix.Services.Containers.Events;
using SollaRix.Services.Enums.Events;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;
using SollaRix.Client.Extensions;
using UnityEngine;

namespace SollaRix.Client.Network.Handlers
{
	public sealed class EventsHandler : INetworkHandler
	{
		OperationTypes INetworkHandler.OperationType { get { return OperationTypes.Events; } }

		public event Action<EventListContainer> GetEventsResponse;
		public event Action<EventItemContainer> NewEventResponse;
		public event Action<EventItemContainer> CheckAsViewedResponse;

		void INetworkHandler.OperationResponse(NetIncomingMessage inc)
		{
			try
			{
				// The op byte is read inside the try, so a failed read is logged like any other
				// exception. Unknown op values reach the default case and are logged as errors.
				var opType = (EventOpTypes)inc.ReadByte();

				switch(opType)
				{
					case EventOpTypes.GetEvents:
					{
						var container = NetworkLogic.GetObject<EventListContainer>(inc);
						NetworkLog.ValidateOpResult(container, opType);
						
						GetEventsResponse.SafeInvoke(container);
					} break;
					case EventOpTypes.CheckAsViewed:
					{
						var container = NetworkLogic.GetObject<EventItemContainer>(inc);
						NetworkLog.ValidateOpResult(container, opType);

						CheckAsViewedResponse.SafeInvoke(container);
					} break;
					// NewEvent can come from the server without a request; it raises
					// NewEventResponse on its own.
					case EventOpTypes.NewEvent:
					{
						var container = NetworkLogic.GetObject<EventItemContainer>(inc);
						NetworkLog.ValidateOpResult(container, opType);
						
						NewEventResponse.SafeInvoke(container);
					} break;
					default:
					{
						Debug.LogError("Unhandled EventOpTypes." + opType);
					} break;
				}

			}
			catch (Exception ex)
			{
				Debug.LogException(ex);
			}
		}

		public void GetEvents()
		{
			// No container is sent; the reply raises GetEventsResponse with an EventListContainer.
			NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.Events, (byte)EventOpTypes.GetEvents);
		}

		public void CheckAsViewed(EventItemContainer container)
		{
			// The caller's container is sent as is, and the reply raises CheckAsViewedResponse
			// with the container deserialized from that reply.
			NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.Events, (byte)EventOpTypes.CheckAsViewed, container);
		}
	}
}
