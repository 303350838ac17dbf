/*
 * WeaponTemplate writes these as uint positions: Projectile is 0 and Laser is 1.
 */
namespace com.torvinex.pangolin.config {
	public enum WeaponType {
		Projectile,
		Laser
	}
}
