namespace SollaRix.Client.Tutorial
{
    /// <summary>
    /// A command as stored in the tutorial table: the name of its class, the marker key of its
    /// target object and its arguments.
    /// </summary>
    public interface ICommandRecord
    {
        string TargetObjectHash { get; set; }

        CommandArguments CommandArgs { get; set; }

        bool Undonable { get; set; }

        /// <summary>
        /// Name of the command class in this namespace.
        /// </summary>
        string CommandType { get; set; }
    }
}
