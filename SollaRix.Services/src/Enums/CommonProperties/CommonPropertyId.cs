/*
 * Identifies shared configuration properties by name. The values are implicit, counting from zero,
 * so inserting or reordering members shifts every later value.
 */
namespace SollaRix.Services.Enums.CommonProperties
{
    public enum CommonPropertyId
    {
        MAX_TILES_CAN_ENGAGE,
        OPPONENT_SELECT_MAX_OPPONENTS,
        OPPONENT_SELECT_RANGE_FROM,
        OPPONENT_SELECT_RANGE_TO,
        RATING_KOEF_K1,
        RATING_KOEF_K2,
        RATING_KOEF_M1,
        TB_BOOST_MULTIPLIER,
        PLAYER_RAID_PREVIEW_TIME,
        PLAYER_RAID_TIME,
        PLAYER_RAID_TIME_TRESHOLD,
		/// <summary>
		/// The obsolete marking only warns, so existing uses still compile.
		/// </summary>
		[System.Obsolete(message:"Удалить при рефакторинге устаревшей системы хранения карт на сервере в виде байт", error:false)]
        PLAYER_DEFAULT_MAP_SIZE_X,
        [System.Obsolete(message:"Удалить при рефакторинге устаревшей системы хранения карт на сервере в виде байт", error:false)]
		PLAYER_DEFAULT_MAP_SIZE_Z,
        [System.Obsolete(message:"Удалить при рефакторинге устаревшей системы хранения карт на сервере в виде байт", error:false)]
		PLAYER_DEFAULT_MAP_SKYBOX_TYPE
    }
}
