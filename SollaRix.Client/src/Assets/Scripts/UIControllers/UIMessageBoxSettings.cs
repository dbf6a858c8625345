using System;

namespace Assets.Scripts.UIControllers
{
    /// <summary>
    /// Texts set in the inspector for a message box that is shared by several dialogs; ApplyTo
    /// writes them into the box before it is shown.
    /// </summary>
    [Serializable]
    public sealed class UIMessageBoxSettings
    {
        public string TitleText;
        public string MessageText;
        public string AcceptButtonText;

        public void ApplyTo(UIMessageBoxController messageBox)
        {
            messageBox.Title = TitleText;
            messageBox.Message = MessageText;
            messageBox.AcceptText = AcceptButtonText;
        }
    }
}
