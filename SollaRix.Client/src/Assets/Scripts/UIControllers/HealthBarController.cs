using System.Collections.Generic;
using SollaRix.Client.UIScreens.Raid;
using UnityEngine;

namespace Assets.Scripts.UIControllers
{
    /// <summary>
    /// Segmented health bar of the raid screen: one slot per HealthManager.HealthItemsNumber, each
    /// holding ItemHealthAmount health. Slots are clones of a hidden template and are filled from
    /// the left, so the last partly lost slot shows as partly filled.
    /// </summary>
    public sealed class HealthBarController : MonoBehaviour
    {
        [SerializeField]
        private UISprite _itemTemplate;

        [SerializeField]
        private UIGrid _grid;

        /// <summary>
        /// Alpha of the slots while the champion can't be hurt.
        /// </summary>
        [SerializeField]
        private float _invincibilityAlpha = 0.5f;

        /// <summary>
        /// Pooled slots; slots beyond the current count are hidden rather than destroyed.
        /// </summary>
        private readonly List<UISprite> _items = new List<UISprite>();

        /// <summary>
        /// Rebuilds the bar from HealthManager's current slot settings and shows it full.
        /// </summary>
        public void Reset()
        {
            if (_itemTemplate == null || _grid == null)
            {
                Debug.LogError("ItemTemplate or Grid reference missing!", this);
                return;
            }

            int itemsNumber = HealthManager.Instance.HealthItemsNumber;

            if (_items.Count < itemsNumber)
            {
                // The template is active only while it is cloned, so the clones start active.
                _itemTemplate.gameObject.SetActive(true);
                for (var i = _items.Count; i < itemsNumber; i++)
                {
                    var item = (UISprite) Instantiate(_itemTemplate);
                    item.transform.parent = _grid.transform;
                    item.transform.localScale = _itemTemplate.transform.localScale;
                    _items.Add(item);
                }
                _itemTemplate.gameObject.SetActive(false);
            }

            for (int i = 0, count = _items.Count; i < count; i++)
            {
                _items[i].gameObject.SetActive(i < itemsNumber);
            }
            _grid.Reposition();

            StopInvincibility();
            UpdateHealth(itemsNumber * HealthManager.Instance.ItemHealthAmount);
        }

        /// <summary>
        /// Slot i shows (health - i * ItemHealthAmount) / ItemHealthAmount, clamped to 0..1; e.g.
        /// 250 health with 100 per slot fills slots 0 and 1 and half of slot 2.
        /// </summary>
        public void UpdateHealth(int health)
        {
            int itemHealth = HealthManager.Instance.ItemHealthAmount;
            for (int i = 0, count = _items.Count; i < count; i++)
            {
                _items[i].fillAmount = itemHealth > 0 ? Mathf.Clamp01((float) (health - i * itemHealth) / itemHealth) : 0f;
            }
        }

        public void StartInvincibility()
        {
            SetItemsAlpha(_invincibilityAlpha);
        }

        public void StopInvincibility()
        {
            SetItemsAlpha(1f);
        }

        private void SetItemsAlpha(float alpha)
        {
            for (int i = 0, count = _items.Count; i < count; i++)
            {
                _items[i].alpha = alpha;
            }
        }
    }
}
