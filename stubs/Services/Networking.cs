// Stand-in for UnityEngine.Networking: the game only imports the namespace (MissionManager) and calls nothing in it; there is no network.
namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
    }
}
