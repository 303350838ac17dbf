/*
 * Payload that pairs a RaceBoostTemplate with a flag for whether it is selected.
 */
using com.torvinex.pangolin.config;

namespace com.torvinex.pangolin.events
{
	public class RaceBoostSelected
	{
		public RaceBoostTemplate template;
		public bool isSelected;
	}
}
