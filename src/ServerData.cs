/// <summary>
/// Holds two public strings, a database name and base64 text.
/// </summary>
public class ServerData
{
    public string dbname;
    public string base64;
}
