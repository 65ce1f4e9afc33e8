/*
 * Runs once when the scene starts: it registers the UI windows by name, then finds the network,
 * user session, data storage and tournaments managers in the scene and hands each one to its
 * service singleton. A manager that needs setup is initialised before it is handed over.
 */
using UnityEngine;
using KnightsFight.Script.Controller;

public class SceneInitilizer : MonoBehaviour
{
    void Start()
    {
        var windowNames = new[] 
        {
            "TournamentsWindow", 
            "MultiplayerWindow",
            "DuelWindow", 
            "BattleWindow",
            "ResultWindow", 
            "TournamentWindow", 
            "ReconnectionWindow",
            "LoadingWindow"
        };
        IWUIManager.Instance.Init(windowNames);

        var networkManager = FindObjectOfType<PUNNetworkManager>();
        IWService<NetworkService, INetworkManager>.Instance.SetManager(networkManager);

        var userSessionManager = FindObjectOfType<UserSessionManager>();
        // The session manager gets its profile factory before the service can expose it to other
        // code.
        userSessionManager.Init(new KnightsUserProfileFactory());
        IWService<UserSessionService, IUserSessionManager>.Instance.SetManager(userSessionManager);

        var parseManager = FindObjectOfType<ParseManager>();
        parseManager.Init("http://backend.example/parse/", "YOUR_PARSE_APP_ID", "YOUR_PARSE_CLIENT_KEY");
        IWService<DataStorageService, IDataStorageManager>.Instance.SetManager(parseManager);

        var tournamentManager = FindObjectOfType<TournamentsManager>();
        IWService<TournamentsService, ITournamentsManager>.Instance.SetManager(tournamentManager);
    }
}
