/// <summary>
/// A game-wide service that hands out the manager doing its work. The scene gives each service
/// its manager through SetManager (see SceneInitilizer); callers then reach it as
/// IWService&lt;TService, TManager&gt;.Instance.Manager, so the manager can be swapped without
/// changing them.
/// </summary>
public abstract class IWService<TService, TManager> : SingletonGameObject<TService> where TService : IWService<TService, TManager>
{
    /// <summary>
    /// Null until SetManager is called.
    /// </summary>
    public TManager Manager { get; private set; }

    public void SetManager(TManager manager)
    {
        Manager = manager;
    }
}
