// Stand-in for the AWS SDK's Amazon.UnityInitializer: the scene object the SDK waits for; does nothing.
namespace Amazon
{
    public class UnityInitializer : UnityEngine.MonoBehaviour
    {
    }
}
