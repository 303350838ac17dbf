/*
 * Keeps a notification marker active exactly while the player's shop reports new offers. It
 * re-checks on enable and whenever the profile bus reports an item activated, an item removed or a
 * notification update. All four paths call the same UpdateNotification, so the marker always
 * reflects the shop's current state rather than the content of any event.
 */
using com.torvinex.pangolin.events;
using UnityEngine;

namespace com.torvinex.pangolin.ui
{
    public class ShopSpecialOfferNotificationSwitcher : MonoBehaviour
    {
        [SerializeField] private GameObject target;
        
        void Awake()
        {
            App.Instance.ProfileUtil.CurrentProfileBus.AddListener<ShopItemActivatedEvent>(HandleItemActivated, gameObject);
            App.Instance.ProfileUtil.CurrentProfileBus.AddListener<ShopItemRemovedEvent>(HandleItemRemoved, gameObject);
            App.Instance.ProfileUtil.CurrentProfileBus.AddListener<ShopItemNotificationUpdate>(HandleNotificationUpdate, gameObject);
        }

        void OnEnable()
        {
            UpdateNotification();
        }

        private void HandleNotificationUpdate(ShopItemNotificationUpdate update)
        {
            UpdateNotification();
        }

        private void HandleItemActivated(ShopItemActivatedEvent activation)
        {
            UpdateNotification();
        }

        private void HandleItemRemoved(ShopItemRemovedEvent removal)
        {
            UpdateNotification();
        }

        private void UpdateNotification()
        {
            GameObjectUtils.SetActiveIfExists(target, App.Instance.Profile.Shop.NewOffersAvailable);
        }
    }
}
