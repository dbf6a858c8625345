using SollaRix.Services.Enums;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.Buildings.Mines
{
    /// <summary>
    /// Notice that the storages of a resource are full, so a mine can't be harvested. It shows for
    /// SecondsOnScreen seconds after Show, then hides from Update.
    /// </summary>
    public sealed class MinesResourceBlockedTextController : MonoBehaviour
    {
        public UILabel Label;
        public float SecondsOnScreen = 2f;
        public string GoldStorageFullText = "Gold storages are full!";
        public string ManaStorageFullText = "Elixir storages are full!";

        private float _remains;

        /// <summary>
        /// Any resource other than gold shows the elixir text. Calling again while visible restarts
        /// the countdown.
        /// </summary>
        public void Show(ResourceTypes resourceType)
        {
            Label.text = resourceType == ResourceTypes.Gold ? GoldStorageFullText : ManaStorageFullText;
            Label.gameObject.SetActive(true);
            _remains = SecondsOnScreen;
        }

        private void Awake()
        {
            if (Label != null)
            {
                Label.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("Label reference missing", this);
            }
        }

        private void Update()
        {
            if (_remains <= 0)
            {
                return;
            }

            _remains -= Time.deltaTime;

            if (_remains <= 0)
            {
                Label.gameObject.SetActive(false);
            }
        }
    }
}
