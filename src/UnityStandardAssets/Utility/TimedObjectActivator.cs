/*
 * Runs timed actions from a list filled in the inspector. Awake reads each entry once and, after
 * that entry's delay, activates, deactivates or destroys its target, or reloads the current scene.
 * Each entry waits in its own coroutine or delayed Destroy, so several can be pending at once.
 */
using System;
using System.Collections;
using UnityEngine;


namespace UnityStandardAssets.Utility
{
    public class TimedObjectActivator : MonoBehaviour {
        [Serializable]
        public class Entry
        {
            public GameObject target;
            public TimedObjectActivator.Action action;
            public float delay;
        }

        [Serializable]
        public class Entries
        {
            public Entry[] entries;
        }

        public enum Action
        {
            Activate,
            Deactivate,
            Destroy,
            ReloadLevel,
            Call
        }

        public Entries entries = new Entries();

        private void Awake ()
        {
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
                        // Destroy takes its own delay, so this case needs no coroutine.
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
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(true);
        }


        private IEnumerator Deactivate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(false);
        }


        private IEnumerator ReloadLevel(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            // Reloads by the current scene's index, restarting the level that holds this object.
            Application.LoadLevel(Application.loadedLevel);
        }
    }
}
