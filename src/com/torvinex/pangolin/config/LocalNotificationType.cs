/*
 * Four notification triggers; Constant, value zero, is LocalNotificationConfig's unwritten
 * default.
 */
namespace com.torvinex.pangolin.config {
	public enum LocalNotificationType {
		Constant,
		KeyRecharge,
		JobRecharge,
		ShopItemExpiry
	}
}
