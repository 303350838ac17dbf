/*
 * Payload class carrying one VehicleTemplate in its only field.
 */
using com.torvinex.pangolin.config;

namespace com.torvinex.pangolin.events
{
	public class VehicleAvailableEvent
	{
		public VehicleTemplate VehicleTemplate;
	}
}
