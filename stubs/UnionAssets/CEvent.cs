// Stand-in for the UnionAssets event library: the CEvent type that EventHandlerDelegates names.
namespace UnionAssets.FLE
{
	public class CEvent { }
}
