/*
 * Serializable key and UIContent pair, read into UIContentDictionary at Awake.
 */
using System;

namespace Assets.Scripts.UIControllers.Content
{
    [Serializable]
    public sealed class UIContentDictionaryEntry
    {
        public string Key;
        public UIContent Value;
    }
}
