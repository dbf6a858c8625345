/*
 * Builds tutorial commands from records by reflection. The record's CommandType becomes a type
 * name in the SollaRix.Client.Tutorial namespace of Assembly-CSharp, and that type is created with
 * the record and a shared TutorialCommandLinks. Before creation, the record's TargetObjectHash is
 * resolved through the marker library into CommandArgs.Target. Null records and unknown type names
 * log and yield null.
 */
namespace SollaRix.Client.Tutorial
{
    using System;
    using UI;
    using UnityEngine;

    public sealed class TutorialCommandFactory : ITutorialCommandFactory
    {
        /// <summary>
        /// CommandType must be the exact class name. For example, CommandTimeSlow resolves to
        /// SollaRix.Client.Tutorial.CommandTimeSlow in Assembly-CSharp.
        /// </summary>
        private const string AssemblyQualyStringFormat = "SollaRix.Client.Tutorial.{0}, Assembly-CSharp, Version=0.0.0.0, Culture=neutral, PublicKeyToken=null";

        private readonly IMarkerStaticLibrary _library;
        private readonly ITutorialCommandLinks _links;

        public TutorialCommandFactory(IMarkerStaticLibrary library, ITutorialTable table)
        {
            _library = library;
            // One links object is shared by every command this factory creates.
            _links = new TutorialCommandLinks(_library, table);
        }

        ITutorialCommand ITutorialCommandFactory.CreateCommand(ICommandRecord record)
        {
            if (record == null)
            {
                Debug.Log("Record is NULL");
                return null;
            }
            var typename = string.Format(AssemblyQualyStringFormat, record.CommandType);

            var type = Type.GetType(typename);
            if (type == null)
            {
                Debug.Log("Cant Find type of " + typename);
                return null;
            }

            var record1 = record;
            // An unknown hash only logs an error; the command is still created with whatever
            // Target its args already hold.
            if (!string.IsNullOrEmpty(record.TargetObjectHash) && _library.GameObjectMarkers.ContainsKey(record.TargetObjectHash))
            {
                record1.CommandArgs.Target = _library.GameObjectMarkers[record.TargetObjectHash].Target;
            }else if (!string.IsNullOrEmpty(record.TargetObjectHash))
            {
                Debug.LogError("### CANT find object with Key =" + record.TargetObjectHash);
            }
            // The type needs a constructor taking the record and the links, as the command classes
            // built here have.
            var cmd = Activator.CreateInstance(type, record1, _links) as ITutorialCommand;
            // Undonable comes from the record, so GateExecutor collects the command for Undo only
            // when this flag is set.
            cmd.Undonable = record1.Undonable;
            return cmd;
        }
    }
}
