/*
 * Payload class carrying one TutorialTemplate in its only field.
 */
using com.torvinex.pangolin.config;

namespace com.torvinex.pangolin.events
{
	public class TutorialStartedEvent
	{
		public TutorialTemplate TutorialTemplate;
	}
}
