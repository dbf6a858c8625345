/*
 * Carries one replay player's id, login, rating, level and clan, plus a debug message and
 * operation result, as a plain get/set holder with no checks or logic. It is marked for both .NET
 * binary serialization, which writes the private fields, and protobuf-net, which writes the public
 * properties.
 */
using System;
using ProtoBuf;

namespace SollaRix.Services.Containers.Raid.Replay {
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class ReplayPlayerInfoContainer : Interfaces.IContainer {

        #region Properties

        /// <summary>
        /// Until set, the int fields stay 0 and the strings stay null, and any value is stored as
        /// given.
        /// </summary>
        private int _id;
        private string _login;
        private int _rating;
        private int _level;
        private int _clanId;

        private string _debugMessage;
        private Enums.Network.OperationResult _opResult;

        public int Id {
            get { return _id; }
            set { _id = value; }
        }

        public string Login {
            get { return _login; }
            set { _login = value; }
        }

        public int Rating {
            get { return _rating; }
            set { _rating = value; }
        }

        public int Level {
            get { return _level; }
            set { _level = value; }
        }

        public int ClanId {
            get { return _clanId; }
            set { _clanId = value; }
        }

        public string DebugMessage {
            get {
                return _debugMessage;
            }
            set {
                _debugMessage = value;
            }
        }

        public Enums.Network.OperationResult OpResult {
            get {
                return _opResult;
            }
            set {
                _opResult = value;
            }
        }

        #endregion

    }
}
