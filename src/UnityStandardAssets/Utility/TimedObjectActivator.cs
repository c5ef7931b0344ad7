using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Each entry's delay counts from Awake in scaled time, so a zero time scale holds pending
    /// actions.
    /// </summary>
    public class TimedObjectActivator : MonoBehaviour
    {
        // allows a time delayed activation, deactivation or destruction of objects or reloading of scenes

        public Entries entries = new Entries(); // the information about what to activate or deactivate or destroy, and when.


        [Serializable]
        public class Entries
        {
            public Entry[] entries;
        }


        [Serializable]
        public class Entry
        {
            public GameObject target; // the game object to modify
            public Action action;  // the action to take on the game object
            public float delay; // the time delay after start for performing the action
        }


        public enum Action
        {
            Activate,
            Deactivate,
            Destroy,
            ReloadLevel,
            Call
        }


        /// <summary>
        /// entries.entries must be assigned; a null array throws here.
        /// </summary>
        private void Awake()
        {
            // activate the routines that will activate and deactivate the objects
            foreach (var entry in entries.entries)
            {
                switch (entry.action)
                {
                    case Action.Activate:
                        StartCoroutine(Activate(entry));
                        break;

                    case Action.Deactivate:
                        StartCoroutine(Deactivate(entry));
                        break;

                    case Action.Destroy:
                        // Scheduled by the engine rather than by a coroutine, so it still happens
                        // if this component is disabled or destroyed first; the coroutine actions
                        // do not.
                        Destroy(entry.target, entry.delay);
                        break;

                    case Action.ReloadLevel:
                        StartCoroutine(ReloadLevel(entry));
                        break;
                }
            }
        }


        private IEnumerator Activate(Entry entry)
        {
            // wait for the specified delay time
            yield return new WaitForSeconds(entry.delay);

            // activate the game object
            entry.target.SetActive(true);
        }


        private IEnumerator Deactivate(Entry entry)
        {
            // wait for the specified delay time
            yield return new WaitForSeconds(entry.delay);

            // deactivate the game object
            entry.target.SetActive(false);
        }


        private IEnumerator ReloadLevel(Entry entry)
        {
            // wait for the specified delay time until reloading the currently active level
            yield return new WaitForSeconds(entry.delay);

            // Reloads the first loaded scene by name, replacing every loaded scene.
            SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
        }
    }
}
