// Stand-in for the AWS SDK's Amazon.AWSConfigs: holds the chosen HTTP client; nothing is sent.
namespace Amazon
{
    public static class AWSConfigs
    {
        public enum HttpClientOption
        {
            UnityWWW,
            UnityWebRequest
        }

        public static HttpClientOption HttpClient { get; set; }
    }
}
