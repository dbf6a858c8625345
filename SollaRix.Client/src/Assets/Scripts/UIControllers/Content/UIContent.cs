/*
 * Serializable holder for one piece of UI text.
 */
using System;

namespace Assets.Scripts.UIControllers.Content
{
    [Serializable]
    public sealed class UIContent
    {
        public string Text;
    }
}
