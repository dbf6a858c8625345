/*
 * Activate selects one tab. It turns on the toggle of every TabItem whose AssociatedObject equals
 * the argument and turns off all the others, so several items sharing one object all switch on.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.UIControllers.CustomToggleControllers
{
    public class TabActivator : MonoBehaviour
    {
        public TabItem[] TabItems;

        public void Activate(UnityEngine.Object associatedObject)
        {
            foreach (var tabItem in TabItems)
            {
                tabItem.Toggle.value = tabItem.AssociatedObject == associatedObject;
            }
        }
    }

    [Serializable]
    public sealed class TabItem
    {
        public UnityEngine.Object AssociatedObject;
        public UIToggle Toggle;
    }
}
