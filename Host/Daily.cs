using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// MainScene's daily part and tournaments: the scene's daily tasks and rewards controllers
    /// (singletons the scene holds; a reloaded scene's copies remove themselves), the daily prize's
    /// messages, the multiplayer window's tournament buttons, the tournaments
    /// list window (a row a running tournament, copied from its template row) and the tournament
    /// window with its steps.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>The steps of the local tournament (LocalTournamentManager wins after three).</summary>
        const int TournamentSteps = 3;

        static void BuildDaily(Transform uiRoot, Transform canvas)
        {
            // ---- the controllers: made last, so they start after SceneInitilizer has given the
            // services their managers ----
            Add("DailyTasksController", null, typeof(DailyTasksController));
            Add("RewardsController", null, typeof(RewardsController));

            // The daily prize's messages (the day's first login gives it, UIController).
            foreach (string name in new[] { "DailyPrizeMessage", "SpecialDailyPrizeMessage" })
            {
                string prefab = name;
                EngineLoop.RegisterPrefab("Prefabs/UI/ModalMessages/" + prefab, () => DailyPrizeMessage(prefab));
            }

            // ---- the tournaments ----
            Transform windows = uiRoot.Find("Windows");
            var multiplayer = windows.Find("MultiplayerWindow").GetComponent<UIMultiplayerWindowController>();
            Button("Tournaments", multiplayer.transform, multiplayer, nameof(UIMultiplayerWindowController.OnTournamentsButtonEvent));
            Button("Tournament", multiplayer.transform, multiplayer, nameof(UIMultiplayerWindowController.OnTournamentModeButtonEvent));
            BuildTournamentsWindow(windows.Find("TournamentsWindow"));
            BuildTournamentWindow(windows.Find("TournamentWindow"));
        }

        static GameObject DailyPrizeMessage(string name)
        {
            GameObject go = Add(name, null, typeof(UIDailyPrizeMessage));
            var message = go.GetComponent<UIDailyPrizeMessage>();
            Add("Text", go.transform, typeof(Text)).GetComponent<Text>().text = name;
            Link(message, "m_silverLabel", Add("Silver", go.transform, typeof(Text)).GetComponent<Text>());
            Link(message, "m_goldLabel", Add("Gold", go.transform, typeof(Text)).GetComponent<Text>());
            Link(message, "m_medalsLabel", Add("Medals", go.transform, typeof(Text)).GetComponent<Text>());
            UButton("CloseButton", go.transform, message.OnCloseButtonClick, "OK");
            return go;
        }

        /// <summary>
        /// The list of running tournaments: the rows' container, the template row (a copy of it a
        /// tournament), whose buttons call the window's controller with their own row, and a close
        /// button.
        /// </summary>
        static void BuildTournamentsWindow(Transform window)
        {
            var controller = window.GetComponent<UITournamentsWindowController>();
            var view = window.GetComponent<UITournamentsWindowView>();
            Link(view, "tournamentContainer", Add("Tournaments", window).transform);

            GameObject row = Add("TournamentRow", window, typeof(UITournamentInfoView));
            var info = row.GetComponent<UITournamentInfoView>();
            Link(info, "idLabel", Add("Id", row.transform, typeof(Text)).GetComponent<Text>());
            Link(info, "typeLabel", Add("Type", row.transform, typeof(Text)).GetComponent<Text>());
            Link(info, "priceLabel", Add("Price", row.transform, typeof(Text)).GetComponent<Text>());
            Link(info, "startDateLabel", Add("EndDate", row.transform, typeof(Text)).GetComponent<Text>());
            Link(info, "rankLabel", Add("Rank", row.transform, typeof(Text)).GetComponent<Text>());
            Link(info, "registerButton", RowButton("Register", info, controller, nameof(UITournamentsWindowController.RegisterButtonEvent)));
            Link(info, "unregisterButton", RowButton("Unregister", info, controller, nameof(UITournamentsWindowController.UnRegisterButtonEvent)));
            Link(info, "playButton", RowButton("Play", info, controller, nameof(UITournamentsWindowController.PlayTournamentButtonEvent)));
            Link(info, "completeButton", UButton("Complete", row.transform, null, "Complete"));
            Link(view, "tournamentInfoViewTemplate", info);
            row.SetActive(false);

            Button("Close", window, controller, nameof(UITournamentsWindowController.OnCloseWindowButtonEvent));
        }

        /// <summary>A row's button: its persistent call passes the row to the controller's method.</summary>
        static Button RowButton(string name, UITournamentInfoView row, MonoBehaviour target, string method)
        {
            Button button = UButton(name, row.transform, null, name);
            var call = button.gameObject.AddComponent<PersistentCall>();
            Link(call, nameof(PersistentCall.target), target);
            Link(call, nameof(PersistentCall.method), method);
            Link(call, nameof(PersistentCall.argument), row);
            button.onClick.AddListener(call.Invoke);
            return button;
        }

        /// <summary>The local tournament's window: a view a step, each with its number, its colour and the button that fights it, and a close button.</summary>
        static void BuildTournamentWindow(Transform window)
        {
            var controller = window.GetComponent<UITournamentWindowController>();
            var view = window.GetComponent<UITournamentWindowView>();
            Transform steps = Add("Steps", window).transform;
            var stepViews = new List<TournamentStepView>();
            for (int i = 0; i < TournamentSteps; i++)
            {
                GameObject step = Add("Step" + (i + 1), steps, typeof(TournamentStepView));
                var stepView = step.GetComponent<TournamentStepView>();
                Link(stepView, "stepNumber", Add("Number", step.transform, typeof(Text)).GetComponent<Text>());
                Link(stepView, "stepBack", Add("Back", step.transform, typeof(Image)).GetComponent<Image>());
                Link(stepView, "stepReadyButton", UButton("Fight", step.transform, controller.StartTournamentStep, "Fight"));
                stepViews.Add(stepView);
            }
            Link(view, "stepViews", stepViews);
            Button("Close", window, controller, nameof(UITournamentWindowController.CloseTournamentButtonEvent));
        }
    }

    /// <summary>
    /// A persistent listener with an object argument, as a scene's button holds it: it calls the
    /// target's method with the argument (a copied row passes its own copy).
    /// </summary>
    public class PersistentCall : MonoBehaviour
    {
        public MonoBehaviour target;
        public string method;
        public Object argument;

        public void Invoke()
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public).Invoke(target, new object[] { argument });
        }
    }
}
