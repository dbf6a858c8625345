/*
 * Holds one side's replay panel labels: nickname, gold and elixir. AttackerPanelControls extends
 * it with stars.
 */
using System;
using System.Globalization;

using UnityEngine;

namespace SollaRix.UIScreens.Replay.Controls
{
    [Serializable]
    public class DefenderPanelControls
    {
        public UILabel NicknameLabel;
        public UILabel GoldLabel;
        public UILabel ElixirLabel;

        private int _gold;
        private int _elixir;

        /// <summary>
        /// No backing field: it reads and writes the label directly.
        /// </summary>
        public string Nickname
        {
            get { return NicknameLabel.text; }
            set { NicknameLabel.text = value; }
        }

        /// <summary>
        /// The value is stored even when GoldLabel is missing, in which case an error is logged;
        /// Elixir works the same way. Text uses the invariant culture, so 12000 shows as "12000" on
        /// any locale.
        /// </summary>
        public int Gold
        {
            get { return _gold; }
            set
            {
                _gold = value;

                if (GoldLabel != null)
                {
                    GoldLabel.text = value.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    Debug.LogError("GoldLabel reference missing!");
                }
            }
        }

        public int Elixir
        {
            get { return _elixir; }
            set
            {
                _elixir = value;

                if (ElixirLabel != null)
                {
                    ElixirLabel.text = value.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    Debug.LogError("ElixirLabel reference missing!");
                }
            }
        }

        /// <summary>
        /// Virtual. Passing context lets the Unity console highlight the owning object when an
        /// error entry is clicked.
        /// </summary>
        public virtual void ValidateReferences(UnityEngine.Object context)
        {
            if (NicknameLabel == null)
            {
                Debug.LogError("NicknameLabel reference missing!", context);
            }

            if (GoldLabel == null)
            {
                Debug.LogError("GoldLabel reference missing!", context);
            }

            if (ElixirLabel == null)
            {
                Debug.LogError("ElixirLabel reference missing!", context);
            }
        }
    }
}
