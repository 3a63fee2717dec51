/*
 * Drives a scripted scene. On Start it shows a skip sign panel and collects every
 * ScriptedSceneEvent in the scene by EventId, giving each a back-reference to this controller. It
 * then starts the opening events. Events chain onward by calling StartEventById. The skip button
 * and the Space key both skip whichever event is stored in CurrentMainEvent.
 */
using System.Collections;
using System.Collections.Generic;
using Controllers.ScriptedScenesControllers.IntroSceneEvents;
using UI.UiHelpScripts;
using UnityEngine;

namespace Controllers.ScriptedScenesControllers
{
    public class ScriptedSceneController : MonoBehaviour
    {
        public ScriptedSceneEvent CurrentMainEvent { get; set; }
        public SkipSceneSignController SkipWidget { get; set; }

        /// <summary>
        /// Keys are EventId values. If two events share an id, the one registered last replaces the
        /// other.
        /// </summary>
        private Dictionary<string, ScriptedSceneEvent> AllSceneEvents = new Dictionary<string, ScriptedSceneEvent>();

        private void Start()
        {
            GameManager gameManager = FindObjectOfType<GameManager>();
            SkipWidget = gameManager.DisplayManager.ShowPanelView("SkipSign", null, true) as SkipSceneSignController;
            SkipWidget.OnSkipClicked += SkipCurrentMainEvent;
            // Events must be collected and initialized before any start, because StartEventById
            // looks them up here and the events use the controller reference set by Initialize.
            FindAllEvents();
            StartAllEvents();
        }

        private void StartAllEvents()
        {
            StartCoroutine(SceneEventsPlayCoroutine());
        }

        private IEnumerator SceneEventsPlayCoroutine()
        {
            StartEventById("StartBackgroundJetPlaneTakeOff");
            StartEventById("InitializePlayerPlane");
            StartEventById("PlayerCameraInsideTerminalEvent");
            // Assigned after that event's StartEvent, so this value replaces whatever the event
            // set.
            CurrentMainEvent = AllSceneEvents["PlayerCameraInsideTerminalEvent"];
            StartEventById("DeparturesBoardIntroEvent");
            yield break;
        }

        private void FindAllEvents()
        {
            ScriptedSceneEvent[] allEvents = FindObjectsOfType<ScriptedSceneEvent>();
            foreach (var scriptedSceneEvent in allEvents)
            {
                AllSceneEvents[scriptedSceneEvent.EventId] = scriptedSceneEvent;
                AllSceneEvents[scriptedSceneEvent.EventId].Initialize(this);
            }
        }

        /// <summary>
        /// Returns false and does nothing for an id with no registered event.
        /// </summary>
        public bool StartEventById(string eventId)
        {
            if (AllSceneEvents.ContainsKey(eventId))
            {
                AllSceneEvents[eventId].StartEvent();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Does nothing while no main event is set.
        /// </summary>
        public void SkipCurrentMainEvent()
        {
            if (CurrentMainEvent != null)
            {
                CurrentMainEvent.SkipEvent();
            }
        }
        
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                SkipCurrentMainEvent();
            }
        }

        private void OnDestroy()
        {
            SkipWidget.Close();
        }
    }
}
