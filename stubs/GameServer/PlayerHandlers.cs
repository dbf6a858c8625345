// Stand-in for the game server: the player's requests (identity, gems purchase of resources, shield, in-app verification, events) and the new-player setup.
using System;
using System.Collections.Generic;
using System.Linq;
using SollaRix.Services;
using SollaRix.Services.Algorithms.Resources;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Containers.Events;
using SollaRix.Services.Containers.Gems;
using SollaRix.Services.Containers.Inapps;
using SollaRix.Services.Containers.Shield;
using SollaRix.Services.Containers.TowerBuildings.Completed;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.Credentials;
using SollaRix.Services.Enums.Events;
using SollaRix.Services.Enums.Gems;
using SollaRix.Services.Enums.Inapps;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Enums.Player;
using SollaRix.Services.Enums.Shield;

namespace SollaRix.GameServer
{
    public sealed partial class GameServer
    {
        /// <summary>
        /// A first login: ProfileState 0 (the client asks for a nickname), no nickname, the data
        /// file's resources and castle, energy at the town hall's maximum.
        /// </summary>
        private void NewPlayer(Device d)
        {
            var p = d.Player;
            var start = Data.NewPlayer;
            p.Id = _world.NextPlayerId++;
            p.ProfileState = 0;
            p.CurrentLevel = 1;
            p.Rating = start.Rating;
            p.Gold = start.Gold;
            p.Mana = start.Mana;
            p.Crystals = start.Crystals;
            p.PlayerType = PlayerTypes.Human;
            p.RegistrationDate = p.LastEntryDate = p.LastEnergyUpdateTime = d.ProducedAt = Now;
            foreach (var b in start.Buildings) d.Buildings.Add(Built(b));
            var hall = TownHall(d);
            p.Energy = hall != null ? hall.MaxEnergy : 0;
        }

        private TbBuiltContainer Built(Placement b)
        {
            var item = Data.Item(b.CatalogId);
            if (item == null) throw new InvalidOperationException("Placement of unknown catalog id " + b.CatalogId);
            return new TbBuiltContainer
            {
                TowerBuildingServerId = b.CatalogId,
                TowerBuildingClientId = b.ClientId,
                TbType = item.TowerBuildingType,
                ResourceType = item.ResourceType,
                Amount = b.Amount,
                Position = new IntVector2(b.X, b.Z),
                Rotation = b.Rotation
            };
        }

        /// <summary>Brings the derived fields up to date: town hall level and capacities, shield and cooldowns.</summary>
        private PlayerContainer RefreshPlayer(Device d)
        {
            Promote(d);
            var p = d.Player;
            var hall = TownHall(d);
            p.TowerHouseLevel = hall != null ? hall.Level : 0;
            p.TowerHouseGoldCapacity = hall != null ? hall.GoldCapacity : 0;
            p.TowerHouseManaCapacity = hall != null ? hall.ManaCapacity : 0;
            p.ShieldRemains = d.ShieldEnds > Now ? d.ShieldEnds - Now : TimeSpan.Zero;
            p.ShieldCooldownRemainsList = d.ShieldCooldownEnds.Where(c => c.Value > Now)
                .Select(c => new CoolDownItem { ShieldId = c.Key, CooldownTimeSpan = c.Value - Now }).ToList();
            p.OpResult = OperationResult.Ok;
            return p;
        }

        private void Identity(Request r)
        {
            switch ((IdentityOpType)r.Sub)
            {
                case IdentityOpType.Login:
                {
                    var q = Read<IdentityContainer>(r);
                    Version version;
                    if (!Version.TryParse(q.ClientVersion, out version) || version < Version.Parse(Data.MinClientVersion))
                    {
                        Reply(r, new IdentityContainer { LoginResult = PlayerLoginResult.IncorrectClientVersion, ClientUrl = Data.ClientUrl, OpResult = OperationResult.Ok });
                        return;
                    }
                    var d = GetOrCreateDevice(q.DeviceId);
                    if (d.Connection != null && d.Connection != r.Connection) d.Connection.Tag = null;
                    d.Connection = r.Connection;
                    r.Connection.Tag = d;
                    d.Player.LastEntryDate = Now;
                    // Always Success: the client retries at once on a "set your name" result, so the
                    // nickname is asked for through ProfileState 0 instead.
                    Reply(r, new IdentityContainer { Id = d.Player.Id, DeviceId = d.DeviceId, Platform = q.Platform, LoginResult = PlayerLoginResult.Success, OpResult = OperationResult.Ok });
                    return;
                }
                case IdentityOpType.Logout:
                    if (r.Device != null && r.Device.Connection == r.Connection) r.Device.Connection = null;
                    r.Connection.Tag = null;
                    Reply(r, new IdentityContainer { Id = r.Device != null ? r.Device.Player.Id : 0, OpResult = OperationResult.Ok });
                    return;
                case IdentityOpType.Profile:
                    if (Need(r)) Reply(r, RefreshPlayer(r.Device));
                    return;
                case IdentityOpType.UpdateProfile:
                {
                    if (!Need(r)) return;
                    var q = Read<UpdateProfileContainer>(r);
                    var p = r.Device.Player;
                    if (!string.IsNullOrEmpty(q.Login)) p.Login = q.Login;
                    p.ProfileState = q.ProfileState;
                    Reply(r, new UpdateProfileContainer { Id = p.Id, Login = p.Login, ProfileState = p.ProfileState, OpResult = OperationResult.Ok });
                    return;
                }
                case IdentityOpType.SetPushToken:
                {
                    var q = Read<SetPushTokenContainer>(r);
                    if (r.Device != null) r.Device.PushToken = q.PushToken;
                    q.OpResult = OperationResult.Ok;
                    Reply(r, q);
                    return;
                }
                default: Unhandled(r); return;
            }
        }

        /// <summary>
        /// Gems for resources: the amount is the fraction of the total capacity (1 = fill the free
        /// space), priced with GemsResourcesMath over the gem segments, poured into the town hall and
        /// storages like the client does.
        /// </summary>
        private void Gems(Request r)
        {
            if ((GemsOpTypes)r.Sub != GemsOpTypes.PurchaseResources) { Unhandled(r); return; }
            var q = Read<GemsResourcePurchaseContainer>(r);
            var d = r.Device;
            var slots = Storages(d, q.ResourceType);
            int capacity = slots.Sum(s => s.Capacity), current = slots.Sum(s => s.Quantity);
            long amount = q.ResourcePercent >= 1f ? capacity - current : (long)(capacity * q.ResourcePercent);
            long gems = ResourcePrice(amount);
            if (q.ResourceType != ResourceTypes.Gold && q.ResourceType != ResourceTypes.Mana)
                Fail(q, "Only gold and mana can be bought");
            else if (gems > d.Player.Crystals)
                Fail(q, "Not enough crystals: " + gems + " needed");
            else
            {
                d.Player.Crystals -= (int)gems;
                Refund(d, (int)q.ResourceType, (int)amount);
                q.GemsAmount = (int)gems;
                q.OpResult = OperationResult.Ok;
            }
            Reply(r, q);
        }

        private void Shield(Request r)
        {
            if ((ShieldOpTypes)r.Sub != ShieldOpTypes.Purchase) { Unhandled(r); return; }
            var q = Read<ShieldProcessContainer>(r);
            var d = r.Device;
            var entry = Array.Find(Data.Shields, s => s.Id == q.Id);
            DateTime cooldown;
            if (entry == null) Fail(q, "No shield " + q.Id);
            else if (d.ShieldCooldownEnds.TryGetValue(q.Id, out cooldown) && cooldown > Now) Fail(q, "Shield " + q.Id + " is cooling down");
            else if (entry.PriceInGems > d.Player.Crystals) Fail(q, "Not enough crystals");
            else
            {
                d.Player.Crystals -= entry.PriceInGems;
                d.ShieldId = entry.Id;
                d.ShieldEnds = Now + entry.DurationSpan;
                d.ShieldCooldownEnds[entry.Id] = d.ShieldEnds + entry.CooldownSpan;
                q.OpResult = OperationResult.Ok;
            }
            Reply(r, q);
        }

        /// <summary>There is no store key here, so every purchase is answered as unpaid (Error), echoing the item.</summary>
        private void Inapp(Request r)
        {
            if ((InappOpType)r.Sub != InappOpType.VerifyInapp) { Unhandled(r); return; }
            var q = Read<VerifyInappContainer>(r);
            var item = q.InappData != null ? q.InappData.Item : null;
            Reply(r, new VerifyInappContainer
            {
                InappData = new AndroidInappDataContainer { Item = item },
                OpResult = OperationResult.Error,
                DebugMessage = "Purchase not verified: the stand-in server has no store key"
            });
        }

        private void Events(Request r)
        {
            var d = r.Device;
            switch ((EventOpTypes)r.Sub)
            {
                case EventOpTypes.GetEvents:
                    Reply(r, new EventListContainer { EventItemContainers = d.Events.Skip(Math.Max(0, d.Events.Count - 50)).ToList(), OpResult = OperationResult.Ok });
                    return;
                case EventOpTypes.CheckAsViewed:
                {
                    var q = Read<EventItemContainer>(r);
                    var e = d.Events.Find(x => x.Id == q.Id);
                    if (e != null) e.Viewed = true;
                    Reply(r, new EventItemContainer { Id = q.Id, EventType = q.EventType, Viewed = e != null, EventDate = q.EventDate, OpResult = e != null ? OperationResult.Ok : OperationResult.Error });
                    return;
                }
                default: Unhandled(r); return;
            }
        }

        /// <summary>Adds an event for the device and pushes it if the device is online.</summary>
        private void AddEvent(Device d, SollaRix.Services.Interfaces.IContainer content)
        {
            var e = new EventItemContainer { Id = _world.NextEventId++, EventType = EventTypes.Raid, EventDate = Now, Content = content, OpResult = OperationResult.Ok };
            d.Events.Add(e);
            Push(d, OperationTypes.Events, (byte)EventOpTypes.NewEvent, e);
        }

        private static void Fail(SollaRix.Services.Interfaces.IContainer c, string why)
        {
            c.OpResult = OperationResult.Error;
            c.DebugMessage = why;
        }

        /// <summary>Shield ends and boost ends are pushed to online devices once a second.</summary>
        private void Tick()
        {
            foreach (var d in _world.Devices.Values)
            {
                if (d.ShieldEnds != default(DateTime) && d.ShieldEnds <= Now)
                {
                    Push(d, OperationTypes.Shield, (byte)ShieldOpTypes.IsEnded, new ShieldProcessContainer { Id = d.ShieldId, OpResult = OperationResult.Ok });
                    d.ShieldEnds = default(DateTime);
                }
                ExpireBoosts(d);
            }
        }
    }
}
