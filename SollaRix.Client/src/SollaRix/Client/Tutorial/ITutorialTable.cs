namespace SollaRix.Client.Tutorial
{
    /// <summary>
    /// The tutorial's commands in order, served one at a time from the start group on.
    /// </summary>
    public interface ITutorialTable
    {
        /// <summary>
        /// Index of the group the tutorial starts from; set before InitByFactory.
        /// </summary>
        int StartGroup { set; }

        /// <summary>
        /// Builds the command factory over the given markers and lines up the commands to serve.
        /// </summary>
        void InitByFactory(IMarkerStaticLibrary library);

        bool HasComandsToExecute();

        /// <summary>
        /// Takes the next command out of the table. mainFlow is true when the tutorial's own run
        /// takes it and false when a gate takes it out of that run.
        /// </summary>
        ITutorialCommand GetNextCommand(bool mainFlow);
    }
}
