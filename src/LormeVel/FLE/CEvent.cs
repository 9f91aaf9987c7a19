namespace LormeVel.FLE {
	/// <summary>
	/// The argument that a DataEventHandlerFunction receives.
	/// </summary>
	public class CEvent {
	}
}
