namespace SollaRix.Client.Analytics
{
    public enum StatisticsEvents
    {
        /// <summary>
        /// Later members count up from 0 in order, ending at Resource_Sink = 18.
        /// Inserting or reordering shifts every later number.
        /// </summary>
        Start_Raid_PvE = 0,
        Start_Raid_PvP,
        End_Raid_PvE,
        End_Raid_PvP,
        Champion_Avail ,
        Champion_Prep,
        Replay_new,
        Replay_checked,
        Process_Start,
        Process_Cancel ,
        Player_Logged_In,
        Champion_Use,
        MainHall_Level,
        Crystals_spend,
        Crystals_purchased,
        Crystals_purchase_failed,
        Cancel_Building,
        Raid_Results,
        Resource_Sink
    }
}
