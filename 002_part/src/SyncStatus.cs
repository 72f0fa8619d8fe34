/// <summary>
/// Outcome of LicenseManager.CheckAndLoad.
/// </summary>
public enum SyncStatus
{
    Success,
    Failed,
    Rejected,
    NotRegistered,
    ServerUnreachable
}
