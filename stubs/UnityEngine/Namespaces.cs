// Stand-in for the Unity engine: namespaces that the scripts import and call nothing of.
namespace UnityEngine.UI
{
}

namespace UnityEngine.EventSystems
{
}

namespace UnityEngine.SceneManagement
{
}
