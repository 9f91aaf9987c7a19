/*
 * Callback signatures for events, either with a CEvent payload or with none.
 */
namespace LormeVel.FLE {
	public delegate void DataEventHandlerFunction(CEvent e);
	public delegate void EventHandlerFunction();
}
