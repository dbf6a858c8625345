/*
 * Fills the crystals shop grid with one cloned item per crystal pack that IAPManager reports, then
 * hands the created controllers to the base section. The template must carry a
 * GemShopItemController. It is shown while being cloned so the copies start active, and afterwards
 * it is moved last and hidden.
 */
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.Shop
{
    public class CrystalsShopSection : ShopSection
    {
        public GameObject itemTemplate;
        public UIGrid grid;

        protected override void InitializeItems(ShopController shopController)
        {
            if (itemTemplate == null)
            {
                Debug.LogError("Missing item template", this);
                return;
            }

            if (itemTemplate.GetComponent<GemShopItemController>() == null)
            {
                Debug.LogError("Item template is missing controller", this);
                return;
            }

            var gemsPacks = SollaRix.Purchases.IAPManager.Instance.GetCrystalPackDescriptions();
            itemTemplate.SetActive(true);
            for (var i = 0; i < gemsPacks.Length; i++)
            {
                var itemObject = Object.Instantiate(itemTemplate) as GameObject;
                var itemTransform = itemObject.transform;
                grid.AddChild(itemTransform);
                // The sibling index follows the pack index, so the grid lists items in the order
                // GetCrystalPackDescriptions returns them.
                itemTransform.SetSiblingIndex(i);
                itemTransform.localScale = Vector3.one;
                var itemController = itemObject.GetComponent<GemShopItemController>();
                itemController.SetPack(gemsPacks[i]);
                Add(i, itemController);
            }

            itemTemplate.transform.SetAsLastSibling();
            itemTemplate.SetActive(false);

            grid.Reposition();

            // Base initialization runs last, after every pack item has been registered with Add.
            base.InitializeItems(shopController);
        }
    }
}
