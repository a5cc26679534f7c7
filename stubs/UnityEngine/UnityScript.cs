// Stand-in for the Unity engine: the UnityScript runtime's namespace, which two scripts import.
namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
    }
}
