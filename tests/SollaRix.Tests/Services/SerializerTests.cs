/*
 * Checks that NetworkContainersSerializer writes what a plain protobuf-net model writes for the
 * same containers. It also checks that the serializer restores subtypes and nested event content,
 * and refuses enum values outside the contract. RoundTrip serializes to memory, rewinds, and reads
 * the data back as the requested type.
 */
using System;
using System.IO;
using SollaRix.Services;
using SollaRix.Services.Containers.Events;
using SollaRix.Services.Containers.Events.Raid;
using SollaRix.Services.Containers.Inapps;
using SollaRix.Services.Containers.TowerBuildings.Completed;
using SollaRix.Services.Enums.Events;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Enums.TowerBuildings;
using Xunit;

namespace SollaRix.Tests.Services
{
    public class SerializerTests
    {
        /// <summary>
        /// One serializer instance is shared by every test in this class.
        /// </summary>
        static readonly NetworkContainersSerializer Serializer = new NetworkContainersSerializer();

        static T RoundTrip<T>(object value)
        {
            var stream = new MemoryStream();
            Serializer.Serialize(stream, value);
            // Without rewinding, the read would start at the end of the written data.
            stream.Position = 0;
            // The read is made as T, not as the value's runtime type; the subtype test relies on
            // this to prove the concrete type comes back.
            return (T)Serializer.Deserialize(stream, null, typeof(T));
        }

        [Fact]
        public void Enums_go_on_the_wire_with_the_numbers_of_the_shared_contract()
        {
            var sent = new TbBuiltContainer { TowerBuildingServerId = 7, TbType = TbTypes.Trap, OpResult = OperationResult.Warning };
            var contract = new MemoryStream();
            // A fresh protobuf-net model built from the containers' own attributes gives the
            // reference bytes; equal bytes mean the enums are written with the contract's numbers.
            ProtoBuf.Meta.RuntimeTypeModel.Create().Serialize(contract, sent);
            var written = new MemoryStream();
            Serializer.Serialize(written, sent);
            Assert.Equal(contract.ToArray(), written.ToArray());
            var got = RoundTrip<TbBuiltContainer>(sent);
            Assert.Equal((7, TbTypes.Trap, OperationResult.Warning), (got.TowerBuildingServerId, got.TbType, got.OpResult));
        }

        [Fact]
        public void Subtype_travels_through_its_base()
        {
            // Declared as the base type, so only what is on the wire can recreate the Android
            // subtype.
            InappDataContainerBase sent = new AndroidInappDataContainer { Item = "crystals_1", Receipt = "r", Signature = "s" };
            var got = Assert.IsType<AndroidInappDataContainer>(RoundTrip<InappDataContainerBase>(sent));
            Assert.Equal(("crystals_1", "r", "s"), (got.Item, got.Receipt, got.Signature));
        }

        [Fact]
        public void Event_keeps_its_raid_content()
        {
            var sent = new EventItemContainer
            {
                Id = 3, EventType = EventTypes.Raid, EventDate = new DateTime(2026, 1, 2, 0, 0, 0, DateTimeKind.Utc),
                Content = new EventRaidInfoContainer { RaidId = 11, AttackerNickname = "knight", MinedGold = 500 }
            };
            var got = RoundTrip<EventItemContainer>(sent);
            Assert.Equal(EventTypes.Raid, got.EventType);
            // The UTC date must come back as the same instant.
            Assert.Equal(sent.EventDate, got.EventDate);
            // IsType proves the nested content was restored as the raid container, not as its
            // declared type.
            var raid = Assert.IsType<EventRaidInfoContainer>(got.Content);
            Assert.Equal((11, "knight", 500), (raid.RaidId, raid.AttackerNickname, raid.MinedGold));
        }

        [Fact]
        public void Enum_value_outside_the_contract_is_refused()
        {
            // 99 is not a defined TbTypes member, so serialization must throw.
            var sent = new TbBuiltContainer { TbType = (TbTypes)99 };
            Assert.ThrowsAny<Exception>(() => Serializer.Serialize(new MemoryStream(), sent));
        }
    }
}
