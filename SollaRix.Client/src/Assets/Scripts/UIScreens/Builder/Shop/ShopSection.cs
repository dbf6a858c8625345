using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.Shop
{
    /// <summary>
    /// One tab of the shop with its entries. The entries set in the inspector, and those a derived
    /// section adds, are initialized with the shop once; they are refreshed each time the section
    /// is shown and whenever the shop reports new building data or recounted resources.
    /// </summary>
    public class ShopSection : MonoBehaviour
    {
        [SerializeField]
        private List<ShopItemController> _items = new List<ShopItemController>();

        [SerializeField]
        private UIScrollView _scrollView;

        /// <summary>
        /// Set by the shop; an entry calls it to close the shop, e.g. after a purchase.
        /// </summary>
        public Action<ShopSection> onClose;

        private ShopController _shopController;

        public void Initialize(ShopController shopController)
        {
            _shopController = shopController;
            InitializeItems(shopController);

            shopController.onRequireUpdate += UpdateItems;
            shopController.OnUpdateCurrentResources += UpdateItems;
        }

        /// <summary>
        /// Scrolls the section so the entry whose object has that name sits in the middle of the
        /// view; an unknown name leaves the view as it is.
        /// </summary>
        public void CenterOnItem(string itemGameObjectName)
        {
            var item = _items.Find(i => i != null && i.gameObject.name == itemGameObjectName);
            if (item == null)
            {
                Debug.LogError("Shop item not found: " + itemGameObjectName, this);
                return;
            }

            if (_scrollView == null)
            {
                return;
            }

            var panel = _scrollView.panel;
            var panelTransform = panel.cachedTransform;
            var corners = panel.worldCorners;
            var viewCenter = panelTransform.InverseTransformPoint((corners[0] + corners[2]) * 0.5f);
            var itemPosition = panelTransform.InverseTransformPoint(item.transform.position);
            var delta = viewCenter - itemPosition;

            if (!_scrollView.canMoveHorizontally) delta.x = 0f;
            if (!_scrollView.canMoveVertically) delta.y = 0f;
            delta.z = 0f;

            _scrollView.MoveRelative(delta);
            _scrollView.RestrictWithinBounds(true);
        }

        /// <summary>
        /// Initializes every entry with the shop and this section. A derived section adds its
        /// generated entries with Add first, then calls this.
        /// </summary>
        protected virtual void InitializeItems(ShopController shopController)
        {
            foreach (var item in _items)
            {
                if (item != null)
                {
                    item.Initialize(shopController, this);
                }
            }
        }

        protected void Add(int index, ShopItemController item)
        {
            _items.Insert(index, item);
        }

        /// <summary>
        /// Before the shop has set the section up there is nothing to refresh.
        /// </summary>
        private void OnEnable()
        {
            if (_shopController != null)
            {
                UpdateItems();
            }
        }

        private void OnDestroy()
        {
            if (_shopController != null)
            {
                _shopController.onRequireUpdate -= UpdateItems;
                _shopController.OnUpdateCurrentResources -= UpdateItems;
            }
        }

        /// <summary>
        /// Only entries in view are refreshed; hidden ones are refreshed when the section is shown.
        /// </summary>
        private void UpdateItems()
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }

            foreach (var item in _items)
            {
                if (item != null)
                {
                    item.Refresh();
                }
            }
        }
    }
}
