/// <summary>
/// Contracts to create, refresh, check, read and reset data sources.
/// </summary>
internal interface IDataSourceFactory
{
    IDataSource CreateSource();
}

internal interface IRefreshable
{
    void Refresh();
}

internal interface IDataSource
{
    bool IsReady();

    object GetValue();

    void Reset();
}
