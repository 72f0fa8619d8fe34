/// <summary>
/// Carried from the sync screens to the update screens with the selected firmware Frame, and
/// reset by MainForm when the device is to be reprogrammed. No screen reads anything from it, so
/// it holds no values and Reset has nothing to clear.
/// </summary>
public sealed class SessionState
{
	public SessionState()
	{
	}

	public void Reset()
	{
	}
}
