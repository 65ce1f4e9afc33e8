/// <summary>
/// High-level service for the backend's data storage and server-side actions.
/// </summary>
public class DataStorageService : IWService<DataStorageService, IDataStorageManager>
{

}
