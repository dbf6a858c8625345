/*
 * Handles champion operations on the client. The public methods send a CharOpTypes sub-op under
 * OperationTypes.Champions, reliably ordered and usually with a container. OperationResponse reads
 * that sub-op byte back, deserializes the matching container, runs ValidateOpResult and raises the
 * matching event. Several operations go through NetworkLogic.Proxy: the send happens only when
 * Push returns true, and the response case calls Pull with the same op byte and, for container
 * ops, the same comparison delegate. The static comparison methods decide which
 * PlayerChampionContainer fields count when two containers are compared, while catalog, type,
 * grave and upgrade-start calls skip the proxy.
 */
using System;
using Lidgren.Network;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Enums.Chars;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;
using SollaRix.Client.Extensions;
using SollaRix.Client.Network.Proxy;
using UnityEngine;

namespace SollaRix.Client.Network.Handlers
{
	public sealed class ChampionsHandler : INetworkHandler
	{
		/// <summary>
		/// This is an explicit interface implementation, so the value can only be read through an
		/// INetworkHandler reference.
		/// </summary>
		OperationTypes INetworkHandler.OperationType{ get { return OperationTypes.Champions; } }

		/// <summary>
		/// Subscribers get the container after ValidateOpResult has run on it and, for proxied ops,
		/// after Proxy.Pull.
		/// </summary>
		public event Action<ChampionsCatalogContainer> GetChampionsCatalogResponse;
		public event Action<PlayerChampionsContainer> GetPlayerChampionsResponse;
		public event Action<PlayerChampionContainer> StartChampionPreparationResponse;
		public event Action<PlayerChampionContainer> FinishChampionPreparationResponse;
		public event Action<PlayerChampionContainer> CancelChampionPreparationResponse;
		public event Action<PlayerChampionsBuildingsContainer> GetChampionsForBuildingsResponse;
		public event Action<PlayerChampionContainer> ReleaseChampionResponse;
		public event Action<ChampionTypesListContainer> GetChampionTypesResponse;
		public event Action<PlayerChampionContainer> StartChampionUpgradeResponse;
		public event Action<PlayerChampionContainer> FinishChampionUpgradeResponse;
		public event Action<PlayerChampionContainer> CancelChampionUpgradeResponse;

		public event Action<ChampionGraveLocationsListContainer> GetChampionGraveLocationsResponse;
		public event Action<ChampionGravesHarvestContainer> HarvestChampionGravesResponse;

		void INetworkHandler.OperationResponse(NetIncomingMessage inc)
		{
			// The sub-op is read before the try so the catch can pass it to
			// NetworkLog.HandlerException. Exceptions from deserializing, validation, the proxy or
			// a subscriber are caught there and not rethrown.
			var op = (CharOpTypes)inc.ReadByte();

			try
			{
				switch (op)
				{
					case CharOpTypes.GetChampions:
						{
							var container = NetworkLogic.GetObject<PlayerChampionsContainer>(inc);
							NetworkLog.ValidateOpResult(container, op);

							// Pull uses the same key as the Push in GetPlayerChampions, with no
							// container. It runs before the event, so subscribers are called only
							// after the proxy has been given the response.
							NetworkLogic.Proxy.Pull(OperationTypes.Champions, (byte)CharOpTypes.GetChampions);

							GetPlayerChampionsResponse.SafeInvoke(container);
						} break;
					case CharOpTypes.GetChampionsCatalog:
						{
							var container = NetworkLogic.GetObject<ChampionsCatalogContainer>(inc);
							NetworkLog.ValidateOpResult(container, op);

							GetChampionsCatalogResponse.SafeInvoke(container);
						} break;
					case CharOpTypes.PreparationCancel:
						{
							var container = NetworkLogic.GetObject<PlayerChampionContainer>(inc);
							NetworkLog.ValidateOpResult(container, op);
							
							// Both CancelChampionPreparation and CancelChampionUpgrade pass this
							// comparison to Push. It looks only at TransactionId.
							NetworkLogic.Proxy.Pull(OperationTypes.Champions, (byte)CharOpTypes.PreparationCancel, container, CancelPreparationComparison);

							CancelChampionPreparationResponse.SafeInvoke(container);
						} break;
					case CharOpTypes.PreparationFinish:
						{
							var container = NetworkLogic.GetObject<PlayerChampionContainer>(inc);
							NetworkLog.ValidateOpResult(container, op);
							
							// InstantFinishChampionUpgrade pushes and sends this same sub-op and
							// comparison, so its replies also land here and raise
							// FinishChampionPreparationResponse.
							NetworkLogic.Proxy.Pull(OperationTypes.Champions, (byte)CharOpTypes.PreparationFinish, container, InstantFinishComparison);

							FinishChampionPreparationResponse.SafeInvoke(container);
						} break;
					case CharOpTypes.PreparationStart:
						{
							var container = NetworkLogic.GetObject<PlayerChampionContainer>(inc);
							NetworkLog.ValidateOpResult(container, op);
							
							// PreparationStartComparison is the strictest comparison and checks
							// six fields.
							NetworkLogic.Proxy.Pull(OperationTypes.Champions, (byte)CharOpTypes.PreparationStart, container, PreparationStartComparison);

							StartChampionPreparationResponse.SafeInvoke(container);
						} break;
					case CharOpTypes.GetChampionsForBuildings:
					{
						var container = NetworkLogic.GetObject<PlayerChampionsBuildingsContainer>(inc);
						NetworkLog.ValidateOpResult(container, op);
						
						NetworkLogic.Proxy.Pull(OperationTypes.Champions, (byte)CharOpTypes.GetChampionsForBuildings);

						GetChampionsForBuildingsResponse.SafeInvoke(container);
					} break;
					case CharOpTypes.GetChampionTypes:
					{
						var container = NetworkLogic.GetObject<ChampionTypesListContainer>(inc);
						NetworkLog.ValidateOpResult(container, op);
						
						GetChampionTypesResponse.SafeInvoke(container);
					} break;
					case CharOpTypes.ReleaseChampion:
					{
						var container = NetworkLogic.GetObject<PlayerChampionContainer>(inc);
						NetworkLog.ValidateOpResult(container, op);

						// ReleaseComparison ignores TransactionId, which ReleaseChampion never
						// sets.
						NetworkLogic.Proxy.Pull(OperationTypes.Champions, (byte)CharOpTypes.ReleaseChampion, container, ReleaseComparison);
						
						ReleaseChampionResponse.SafeInvoke(container);
					} break;
					case CharOpTypes.GetChampionGravesLocations:
					{
						var container = NetworkLogic.GetObject<ChampionGraveLocationsListContainer>(inc); 
						NetworkLog.ValidateOpResult(container, op);

						GetChampionGraveLocationsResponse.SafeInvoke(container);
					} break;
					case CharOpTypes.HarvestChampionGraves:
					{
						var container = NetworkLogic.GetObject<ChampionGravesHarvestContainer>(inc);
						NetworkLog.ValidateOpResult(container, op);

						HarvestChampionGravesResponse.SafeInvoke(container);
					} break;
					// There is no Pull here, matching StartChampionUpgrade, which sends without a
					// Push.
					case CharOpTypes.UpgradeStart:
					{
						var container = NetworkLogic.GetObject<PlayerChampionContainer>(inc);
						NetworkLog.ValidateOpResult(container, op);

						StartChampionUpgradeResponse.SafeInvoke(container);
					} break;
					// Ops with no case here are only logged; no event is raised for them.
					default:
						Debug.LogError("Unhandled CharOpTypes." + op);
						break;
				}
			}
			catch (Exception ex)
			{
				NetworkLog.HandlerException(op, ex);
			}
		}

		public void GetChampionTypes()
		{
			NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.Champions, (byte)CharOpTypes.GetChampionTypes);
		}

		public void GetChampionsCatalog()
		{
			NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.Champions, (byte)CharOpTypes.GetChampionsCatalog);
		}

		public void GetPlayerChampions()
		{
			// With no container, the proxy key is only the op type and sub-op byte. When Push
			// returns false nothing is sent, so this call gets no response.
			if(NetworkLogic.Proxy.Push(OperationTypes.Champions, (byte)CharOpTypes.GetChampions))
			{
				NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.Champions, (byte)CharOpTypes.GetChampions);		
			}
		}
		public void GetChampionsForBuildings()
		{
			if(NetworkLogic.Proxy.Push(OperationTypes.Champions, (byte)CharOpTypes.GetChampionsForBuildings))
			{
				NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.Champions, (byte)CharOpTypes.GetChampionsForBuildings);
			}
		}

		public void StartChampionPreparation(PlayerChampionContainer container)
		{
			// The caller's container object is passed to both Push and SendToServer.
			if(NetworkLogic.Proxy.Push(OperationTypes.Champions, (byte)CharOpTypes.PreparationStart, container, PreparationStartComparison))
			{
				NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.Champions, (byte)CharOpTypes.PreparationStart, container);
			}
		}

		public void CancelChampionPreparation(Guid transactionId)
		{
			// Only TransactionId is set and the other fields keep their defaults, which
			// CancelPreparationComparison never reads.
			var c = new PlayerChampionContainer {TransactionId = transactionId};

			if(NetworkLogic.Proxy.Push(OperationTypes.Champions, (byte)CharOpTypes.PreparationCancel, c, CancelPreparationComparison))
			{
				NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.Champions, (byte)CharOpTypes.PreparationCancel, c);
			}
		}

		public void InstantFinishChampionPreparation(PlayerChampionContainer container)
		{
			if(NetworkLogic.Proxy.Push(OperationTypes.Champions, (byte)CharOpTypes.PreparationFinish, container, InstantFinishComparison))
			{
				NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.Champions, (byte)CharOpTypes.PreparationFinish, container);
			}
		}

		/// <summary>
		/// This uses the PreparationFinish sub-op and InstantFinishComparison, exactly like
		/// InstantFinishChampionPreparation, so the reply is handled by the PreparationFinish case.
		/// </summary>
		public void InstantFinishChampionUpgrade(PlayerChampionContainer container)
		{
			if (NetworkLogic.Proxy.Push(OperationTypes.Champions, (byte)CharOpTypes.PreparationFinish, container, InstantFinishComparison))
			{
				NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.Champions, (byte)CharOpTypes.PreparationFinish, container);
			}
		}

		public void ReleaseChampion(int clientTavernId, int championCatalogId)
		{
			// The tavern id travels in PreparationTavern. Example: releasing catalog 7 at tavern 3
			// matches any container with CatalogId 7 and PreparationTavern 3, whatever its
			// TransactionId.
			var c = new PlayerChampionContainer {CatalogId = championCatalogId, PreparationTavern = clientTavernId};
			
			if(NetworkLogic.Proxy.Push(OperationTypes.Champions, (byte)CharOpTypes.ReleaseChampion, c, ReleaseComparison))
			{
				NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.Champions, (byte)CharOpTypes.ReleaseChampion, c);
			}
		}
		/// <summary>
		/// The forge id is stored in PreparationTavern, the field the preparation ops use for a
		/// tavern. Both flags default to false, so StartChampionUpgrade(5, 2, id) sends CatalogId
		/// 5, PreparationTavern 2 and both flags false.
		/// </summary>
		public void StartChampionUpgrade(int championCatalogId, int clientMagicForgeId, System.Guid transactionId, bool replenishResources = false, bool instantFinish = false)
		{
			var container = new PlayerChampionContainer
			{
				CatalogId = championCatalogId,
				PreparationTavern = clientMagicForgeId,
				TransactionId = transactionId,
				TopUpMissingResources = replenishResources,
				InstantlyReady = instantFinish
			};
			StartChampionUpgrade(container);
		}

		/// <summary>
		/// This goes straight to SendToServer with no Proxy.Push, so every call sends a message.
		/// </summary>
		public void StartChampionUpgrade(PlayerChampionContainer container)
		{
			NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.Champions, (byte)CharOpTypes.UpgradeStart, container);
		}

		/// <summary>
		/// This sends the same PreparationCancel sub-op, container shape and comparison as
		/// CancelChampionPreparation, so its reply raises CancelChampionPreparationResponse.
		/// </summary>
		public void CancelChampionUpgrade(Guid transactionId)
		{			
			var c = new PlayerChampionContainer {TransactionId = transactionId};

			if(NetworkLogic.Proxy.Push(OperationTypes.Champions, (byte)CharOpTypes.PreparationCancel, c, CancelPreparationComparison))
			{
				NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.Champions, (byte)CharOpTypes.PreparationCancel, c);
			}
		}

		public void HarvestChampionGraves(int[] graveIds)
		{
			// The array is sent as given; the reply raises HarvestChampionGravesResponse.
			var container = new ChampionGravesHarvestContainer {CollectGravesIds = graveIds};
			NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.Champions, (byte)CharOpTypes.HarvestChampionGraves, container);
		}

		public void HarvestChampionGrave(int graveId)
		{
			// Harvesting grave 12 sends CollectGravesIds {12}.
			HarvestChampionGraves(new[] { graveId });
		}

		public void GetChampionGraveLocations()
		{
			NetworkLogic.SendToServer(NetDeliveryMethod.ReliableOrdered, (byte)OperationTypes.Champions, (byte)CharOpTypes.GetChampionGravesLocations);	
		}

		/// <summary>
		/// All six fields must match, so two containers that differ only in InstantlyReady are
		/// unequal.
		/// </summary>
		private static bool PreparationStartComparison(PlayerChampionContainer c1, PlayerChampionContainer c2)
		{
			return c1.CatalogId == c2.CatalogId &&
					c1.PreparationTavern == c2.PreparationTavern &&
					c1.TowerBuildingId == c2.TowerBuildingId &&
					c1.TransactionId == c2.TransactionId &&
					c1.TopUpMissingResources == c2.TopUpMissingResources &&
					c1.InstantlyReady == c2.InstantlyReady;
		}

		/// <summary>
		/// Example: containers with CatalogId 4 and CatalogId 9 still match if their TransactionId
		/// Guids are equal.
		/// </summary>
		private static bool CancelPreparationComparison(PlayerChampionContainer c1, PlayerChampionContainer c2)
		{
			return c1.TransactionId == c2.TransactionId;
		}

		/// <summary>
		/// This ignores TowerBuildingId and both flags.
		/// </summary>
		private static bool InstantFinishComparison(PlayerChampionContainer c1, PlayerChampionContainer c2)
		{
			return c1.CatalogId == c2.CatalogId &&
					c1.PreparationTavern == c2.PreparationTavern &&
					c1.TransactionId == c2.TransactionId;
		}

		/// <summary>
		/// Only CatalogId and PreparationTavern are compared.
		/// </summary>
		private static bool ReleaseComparison(PlayerChampionContainer c1, PlayerChampionContainer c2)
		{
			return c1.CatalogId == c2.CatalogId && c1.PreparationTavern == c2.PreparationTavern;
		}

		/// <summary>
		/// It checks the same fields as PreparationStartComparison except TowerBuildingId.
		/// </summary>
		private static bool UpgradeComparison(PlayerChampionContainer c1, PlayerChampionContainer c2)
		{
			return c1.CatalogId == c2.CatalogId &&
					c1.PreparationTavern == c2.PreparationTavern &&
					c1.TransactionId == c2.TransactionId &&
					c1.TopUpMissingResources == c2.TopUpMissingResources &&
					c1.InstantlyReady == c2.InstantlyReady;
		}
	}
}
