/*
 * Key strings for stored player preferences: the identity preset name, the device id and whether
 * the tutorial is enabled.
 */
namespace SollaRix.Client
{
    public static class PlayerPrefsKeys
    {
        public const string IdentityPresetName = "{1E0F3944-A060-44FA-B9A3-C945E7450030}";
        public const string DeviceId = "{8DB7407F-57A8-44C1-85F0-A9A29A7EA20A}";
        public const string TutorialEnabled = "{20F7525D-7180-42F8-8603-D560799BA9C2}";
    }
}
