/*
 * Lists resource kinds, with NA and None as two separate leading members.
 */
namespace com.torvinex.pangolin.config {
	public enum ResourceType {
		NA,
		None,
		SoftCurrency1,
		SoftCurrency2,
		MaxSoftCurrency2,
		PremiumCurrency,
		Xp,
		Level,
		MissionStars,
		PickupCurrency1,
		EventCurrency1,
		BoostInitialNitro,
		BoostPickupTimeIncrease,
		BoostXpIncrease
	}
}
