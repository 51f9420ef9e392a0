// Stand-in for the Parse SDK: only there so that `using Parse;` compiles; nothing of it is called.
namespace Parse
{
	internal static class NamespacePlaceholder { }
}
