/*
 * Drives a modal message box. Title and Message write into labels, AcceptText and DiscardText into
 * button captions, ShowButtons picks which buttons are visible, and Show and Hide switch the
 * panel's game object on and off. Start wires button and background clicks to private handlers
 * that raise them again as the Closed, Accepted and Discard events, each passing this box.
 * Closing, from the close button or the background, also hides the box, while accept and discard
 * leave hiding to the subscriber.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.UIControllers
{
    public class UIMessageBoxController : MonoBehaviour
    {
        /// <summary>
        /// Raised by both the close button and a background click, just before the box hides
        /// itself.
        /// </summary>
        public event Action<UIMessageBoxController> Closed;
        /// <summary>
        /// Raised on an accept click only; the box stays visible, so a subscriber that wants it
        /// gone must call Hide.
        /// </summary>
        public event Action<UIMessageBoxController> Accepted;
        public event Action<UIMessageBoxController> Discard;

        public string Title
        {
            // Reads straight from the label, so with no label assigned the getter yields an empty
            // string rather than the last value set.
            get { return TitleLabel != null ? TitleLabel.text : string.Empty; }
            // Unlike AcceptText and DiscardText, a missing label here is logged as an error rather
            // than silently ignored.
            set
            {
                if (TitleLabel != null)
                {
                    TitleLabel.text = value;
                }
                else
                {
                    Debug.LogError("TitleLabel reference missing", this);
                }
            }
        }
        public string Message
        {
            get { return MessageLabel != null ? MessageLabel.text : string.Empty; }
            set
            {
                if (MessageLabel != null)
                {
                    MessageLabel.text = value;
                }
                else
                {
                    Debug.LogError("MessageLabel reference missing", this);
                }
            }
        }

        public string AcceptText
        {
            get { return AcceptButtonController != null ? AcceptButtonController.Text : string.Empty; }
            set
            {
                if (AcceptButtonController != null)
                {
                    AcceptButtonController.Text = value;
                }
            }
        }

        public string DiscardText
        {
            get { return DiscardButtonController != null ? DiscardButtonController.Text : string.Empty; }
            set
            {
                if (DiscardButtonController != null)
                {
                    DiscardButtonController.Text = value;
                }
            }
        }

        /// <summary>
        /// Show and Hide use Panel without a null check, and Start wires no events when it is
        /// unassigned.
        /// </summary>
        public UIPanel Panel;
        public UIWindowBackgroundController WindowBackgroundController;
        public UIButtonController CloseButtonController;
        public UIButtonController AcceptButtonController;
        public UIButtonController DiscardButtonController;
        public UILabel TitleLabel;
        public UILabel MessageLabel;

        public virtual void Show()
        {
            Panel.gameObject.SetActive(true);
        }

        public void Hide()
        {
            Panel.gameObject.SetActive(false);
        }

        /// <summary>
        /// Treats buttons as bit flags, showing each button only when its flag is set, so Accept |
        /// Discard shows both and hides Close; unassigned buttons are skipped.
        /// </summary>
        public void ShowButtons(UIMessageBoxButtons buttons)
        {
            if (CloseButtonController != null)
            {
                CloseButtonController.gameObject.SetActive((buttons & UIMessageBoxButtons.Close) == UIMessageBoxButtons.Close);
            }
            if (AcceptButtonController != null)
            {
                AcceptButtonController.gameObject.SetActive((buttons & UIMessageBoxButtons.Accept) == UIMessageBoxButtons.Accept);
            }
            if (DiscardButtonController != null)
            {
                DiscardButtonController.gameObject.SetActive((buttons & UIMessageBoxButtons.Discard) == UIMessageBoxButtons.Discard);
            }
        }

        /// <summary>
        /// The three required references are checked in order, and the first missing one ends Start
        /// early, in which case no click handler is subscribed and the box raises no events.
        /// </summary>
        protected virtual void Start()
        {
            if (Panel == null)
            {
                Debug.LogError("Panel reference missing", this);
                return;
            }
            if (TitleLabel == null)
            {
                Debug.LogError("TitleLabel reference missing", this);
                return;
            }
            if (MessageLabel == null)
            {
                Debug.LogError("MessageLabel reference missing", this);
                return;
            }

            if (CloseButtonController != null)
            {
                CloseButtonController.Click += CloseButtonControllerOnClick;
            }
            if (AcceptButtonController != null)
            {
                AcceptButtonController.Click += AcceptButtonControllerOnClick;
            }
            if (DiscardButtonController != null)
            {
                DiscardButtonController.Click += DiscardButtonControllerOnClick;
            }
            if (WindowBackgroundController != null)
            {
                WindowBackgroundController.Click += WindowBackgroundControllerOnClick;
            }
        }

        /// <summary>
        /// Handles a background click the same way as the close button: Closed fires first, then
        /// the box hides.
        /// </summary>
        private void WindowBackgroundControllerOnClick(UIWindowBackgroundController uiWindowBackgroundController)
        {
            if (Closed != null)
            {
                Closed.Invoke(this);
            }
            Hide();
        }

        private void DiscardButtonControllerOnClick(UIButtonController uiButtonController)
        {
            if (Discard != null)
            {
                Discard.Invoke(this);
            }
        }

        private void AcceptButtonControllerOnClick(UIButtonController uiButtonController)
        {
            if (Accepted != null)
            {
                Accepted.Invoke(this);
            }
        }

        private void CloseButtonControllerOnClick(UIButtonController uiButtonController)
        {
            if (Closed != null)
            {
                Closed.Invoke(this);
            }
            Hide();
        }
    }
}
