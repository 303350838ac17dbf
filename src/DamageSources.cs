using System.Collections.Generic;
using com.torvinex.pangolin.config;

public static class DamageSources
{
    public const string Collision = "collision";
	public const string Projectile = "projectile";
    public const string Laser = "laser";
	public const string Buff = "buff";
	public const string Pickup = "pickup";

	public static DamageSource GetBuff(BuffTemplate buffTemplate)
	{
		// A null template gives a source with a null id.
		return new DamageSource() { type = Buff, id = buffTemplate == null ? null : buffTemplate.id };
	}

	//Instead of selecting the first buff id from the buff list, we use the most recently added buff to list because buff list is only sorted when it is added
	public static DamageSource GetBuff(List<BuffModel> buffs)
	{
		var damageSource = new DamageSource() { type = Buff };
		if(buffs != null && buffs.Count > 0)
		{
			for(int i = buffs.Count - 1; i >= 0; i--)
			{
				if(buffs[i] != null && buffs[i].Template != null)
				{
					damageSource.id = buffs[i].Template.id;
					break;
				}
			}
		}
		return damageSource;
	}
}
