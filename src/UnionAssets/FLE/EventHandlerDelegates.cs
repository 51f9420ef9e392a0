/*
 * Declares two handler delegates: one receives a CEvent, one takes no arguments.
 */
namespace UnionAssets.FLE {
	public delegate void DataEventHandlerFunction(CEvent e);
	public delegate void EventHandlerFunction();
}
