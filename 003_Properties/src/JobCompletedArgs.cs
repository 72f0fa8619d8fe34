using System.Collections.Generic;

/// <summary>
/// Raised by the screens that read the device. The reading screen fills the settings, reports,
/// password id and earlier data files as well.
/// </summary>
public class JobCompletedArgs : BaseRecord
{
	public RecordHeader[] Entries;

	public Frame SelectedFrame;

	public SessionState Session;

	public ProfileSettings[] Settings;

	public StatusInfo[] StatusEntries;

	public int PasswordId;

	public List<DataFile> PreviousDataFiles;

	public JobCompletedArgs(Context controlID, Context controlToLoad, RecordHeader[] entries, Frame selectedFrame, SessionState session)
		: base(controlID, controlToLoad)
	{
		this.Entries = entries;
		this.SelectedFrame = selectedFrame;
		this.Session = session;
	}
}
