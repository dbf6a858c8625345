/*
 * Turns typed digit keys into a number and hands it to a registered action when that action's key
 * is pressed. Update clears the buffer on Escape and checks every mapping against the digits typed
 * so far. Only after that does it append digits pressed in this frame, so typing 1, then 2, then a
 * mapping key yields index 12.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class IndexProcessor : MonoBehaviour
{
    public class Mapping
    {
        public KeyCode key;
        public Predicate<int> isIndexValid;
        public Action<int> onTargetAction;
        public Action<string> onInvalidIndex;
    }

    private List<Mapping> mappings = new List<Mapping>();

    public void RegisterMapping(Mapping m)
    {
        this.mappings.Add(m);
    }

    string _indexBuffer = string.Empty;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            this._indexBuffer = string.Empty;

        for (var i = 0; i < this.mappings.Count; i++)
            ProcessMapping(this.mappings[i]);

        for (var i = 0; i < 10; i++)
        {
            var key1 = (KeyCode)(KeyCode.Alpha0 + i);
            var key2 = (KeyCode)(KeyCode.Keypad0 + i);
            if (Input.GetKeyDown(key1) || Input.GetKeyDown(key2))
                this._indexBuffer += i.ToString();
        }
    }

    void ProcessMapping(Mapping m)
    {
        if (!Input.GetKeyDown(m.key))
            return;

        int index;
        // An empty buffer, or one too long for an int, fails to parse and goes to onInvalidIndex.
        // A missing validator accepts any parsed index.
        if (int.TryParse(this._indexBuffer, out index) && (m.isIndexValid == null || m.isIndexValid(index)))
        {
            if (m.onTargetAction != null)
                m.onTargetAction(index);
        }
        else
        {
            if (m.onInvalidIndex != null)
                m.onInvalidIndex(this._indexBuffer);
        }

        // The buffer is cleared after any matched key, valid or not. A second mapping on the same
        // key therefore sees an empty buffer in that frame.
        this._indexBuffer = string.Empty;
    }
}
