/*
 * Builds a string-keyed lookup of UIContent from the Inspector's Entries array in Awake and
 * exposes read access to it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.UIControllers.Content;
using UnityEngine;

public sealed class UIContentDictionary : MonoBehaviour
{
    public UIContentDictionaryEntry[] Entries;
    private readonly Dictionary<string, UIContent> _content = new Dictionary<string, UIContent>();

    private void Awake()
    {
        if (Entries == null)
        {
            return;
        }

        var length = Entries.Length;
        for (var i = 0; i < length; i++)
        {
            var entry = Entries[i];
            // A repeated key keeps the last entry's value, and a null key makes the Dictionary
            // indexer throw ArgumentNullException.
            _content[entry.Key] = entry.Value;
        }
    }

    public int Count { get { return _content.Count; } }
    public bool ContainsKey(string key) { return _content.ContainsKey(key); }
    public bool TryGetValue(string key, out UIContent value) { return _content.TryGetValue(key, out value); }

    /// <summary>
    /// Throws KeyNotFoundException for an unknown key, whereas GetValue returns null.
    /// </summary>
    public UIContent this[string key] { get { return _content[key]; } }

    public UIContent GetValue(string key) { return _content.ContainsKey(key) ? _content[key] : null; }

    /// <summary>
    /// Keys and Values are live views of the lookup, while GetKeys and GetValues return array
    /// copies.
    /// </summary>
    public ICollection<string> Keys { get { return _content.Keys; } }
    public string[] GetKeys() { return _content.Keys.ToArray(); }

    public ICollection<UIContent> Values { get { return _content.Values; } }
    public UIContent[] GetValues()
    {
        return _content.Values.ToArray();
    }
}
