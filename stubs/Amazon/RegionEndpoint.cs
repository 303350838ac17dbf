// Stand-in for the AWS SDK's Amazon.RegionEndpoint: a named region, nothing more.
namespace Amazon
{
    public class RegionEndpoint
    {
        public static readonly RegionEndpoint USEast1 = new RegionEndpoint("us-east-1");

        public string SystemName { get; private set; }

        private RegionEndpoint(string systemName)
        {
            SystemName = systemName;
        }
    }
}
