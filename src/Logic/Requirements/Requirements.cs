/*
 * Evaluates config requirements for a player. AreValid needs every entry to pass, and IsValid
 * picks a check by the requirement's runtime type. FindAllRequirementsOfType walks nested or-lists
 * to collect every requirement of one type.
 */
using System.Collections.Generic;
using System.Globalization;
using com.torvinex.pangolin.config;

namespace Logic.Requirements
{
	/// <summary>
	/// Checks config requirements against a player. An empty or missing list is always met.
	/// </summary>
	public static class Requirements
	{
		public static bool IsValid(Requirement requirement, PlayerProfile profile)
		{
			// A stat requirement with no condition counts as met.
			if (requirement is StatRequirement) {
				var condition = ((StatRequirement)requirement).StatCondition;
				return condition == null || profile.Stats.CheckCondition(condition);
			}
			if (requirement is DateTimeRequirement) {
				// The date window is checked against server time, not the device clock.
				return ((DateTimeRequirement)requirement).ContainsDate(ServerTime.Instance.GetCurrentTime());
			}
			if (requirement is OrListRequirement) {
				// Options are tried in order and the first pass returns at once; an or-list with
				// no options fails, unlike a null array given to AreValid.
				foreach (var option in ((OrListRequirement)requirement).requirements) {
					if (IsValid(option, profile)) return true;
				}
				return false;
			}
			if (requirement is RegionRequirement) {
				// Region and language are exact string matches against the device's current region
				// code and DeviceSettings.Language.
				return ((RegionRequirement)requirement).Region == RegionInfo.CurrentRegion.TwoLetterISORegionName;
			}
			if (requirement is LanguageRequirement) {
				return ((LanguageRequirement)requirement).Language == DeviceSettings.Language;
			}
			// Any requirement type not listed above is treated as met.
			return true;
		}

		public static bool AreValid(Requirement[] requirements, PlayerProfile profile, object context)
		{
			if (requirements == null) return true;
			foreach (var requirement in requirements) {
				if (!IsValid(requirement, profile)) return false;
			}
			return true;
		}

		/// <summary>
		/// Adds every requirement of type T, including those inside or-lists, to found.
		/// </summary>
		public static void FindAllRequirementsOfType<T>(Requirement[] requirements, List<T> found) where T : Requirement
		{
			if (requirements == null) return;
			foreach (var requirement in requirements) {
				if (requirement is T) found.Add((T)requirement);
				// An or-list is added when T matches it and is also searched, so matches nested at
				// any depth are found.
				if (requirement is OrListRequirement) FindAllRequirementsOfType(((OrListRequirement)requirement).requirements, found);
			}
		}
	}
}
