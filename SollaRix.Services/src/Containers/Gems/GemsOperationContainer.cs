/*
 * Carries one signed int, ToDeposit, as the amount for a gems operation, with DebugMessage and
 * OpResult. The value is not checked, so zero or negative amounts pass through as given.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Gems
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public class GemsOperationContainer : IContainer
    {
        private int mToDeposit;
        public int ToDeposit 
        {
            get { return mToDeposit; }
            set { mToDeposit = value; }
        }

        public string DebugMessage
        {
            get;
            set;
        }

        public OperationResult OpResult
        {
            get;
            set;
        }
    }
}
