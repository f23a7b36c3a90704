// Stand-in for Unity's UnityEngine.Animator: no animation runs, so setting a parameter does nothing. Playing a state runs at once
// the events that the scene gives its clip, in their order, sent to the scripts on the Animator's object as Unity's animation events are;
// the default state plays each time the object shows.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // the scene's clips: state name -> its events (method names), in order
        public readonly Dictionary<string, string[]> events = new Dictionary<string, string[]>();
        public string defaultState;
        bool isOn;

        public void Play(string stateName)
        {
            string[] names;
            if (!enabled || !gameObject.activeInHierarchy || !events.TryGetValue(stateName, out names)) return;
            foreach (string name in names)
                foreach (MonoBehaviour mb in gameObject.components.OfType<MonoBehaviour>().ToArray()) EngineHost.Send(mb, name);
        }

        public void SetBool(string name, bool value)
        {
        }

        // shown (active and enabled): the default state plays
        internal void Refresh()
        {
            bool was = isOn;
            isOn = enabled && gameObject.activeInHierarchy;
            if (isOn && !was && defaultState != null) Play(defaultState);
        }
    }
}
