// Stand-in for UnityEngine.SceneManagement: the scripts name it, and call none of it.
namespace UnityEngine.SceneManagement
{
}
