// Stand-in for Unity's UnityScript runtime (Boo.Lang and UnityScript.Lang). The scripts only name
// these namespaces in using directives, and a namespace needs a type to be seen from another
// assembly; no member of them is called.
namespace Boo.Lang
{
    public static class Builtins { }
}

namespace UnityScript.Lang
{
    public static class UnityBuiltins { }
}
