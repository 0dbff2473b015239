// Stand-in for Unity's Animator and AnimationClip (the engine is not rebuilt): a state may hold a
// clip whose events call the method of that name on each script of the Animator's GameObject when
// the clip's time reaches them. Curves are not played; there is no renderer.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length;
        public List<AnimationEvent> events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent evt)
        {
            events.Add(evt);
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        /// <summary>The controller: state names, each with its clip or null.</summary>
        public Dictionary<string, AnimationClip> states = new Dictionary<string, AnimationClip>();
        public string defaultState;
        /// <summary>A state whose clip has ended goes on to the state named here.</summary>
        public Dictionary<string, string> transitions = new Dictionary<string, string>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string current;
        float time;
        float reached;

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);

        /// <summary>Without a time, a state that is already playing goes on where it is.</summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (float.IsNegativeInfinity(normalizedTime) && stateName == current) return;
            current = stateName;
            if (Clip() != null) Engine.Trace("[anim] " + name + ": " + stateName);
            float start = float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime;
            time = start * (Clip()?.length ?? 0);
            reached = time - 1e-4f;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = current };

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        /// <summary>Moves the clip on by deltaTime and fires the events it passes.</summary>
        public void Update(float deltaTime)
        {
            AnimationClip clip = Clip();
            if (clip == null) return;
            string state = current;
            time += deltaTime;
            float from = reached;
            foreach (AnimationEvent evt in clip.events.OrderBy(e => e.time).ToList())
            {
                if (evt.time <= from || evt.time > time + 1e-4f) continue;
                reached = evt.time;
                Fire(evt.functionName);
                if (current != state || destroyed || !enabled || !gameObject.activeInHierarchy) return;
            }
            reached = System.Math.Max(reached, time);
            if (time >= clip.length && transitions.TryGetValue(state, out string next)) Play(next, 0, 0);
        }

        internal bool HasEventsAhead()
        {
            AnimationClip clip = Clip();
            return clip != null && clip.events.Any(e => e.time > reached);
        }

        internal override void OnEngineEnable()
        {
            current = null;
            if (defaultState != null) Play(defaultState, 0, 0);
        }

        AnimationClip Clip()
        {
            if (current == null) return null;
            states.TryGetValue(current, out AnimationClip clip);
            return clip;
        }

        void Fire(string functionName)
        {
            bool received = false;
            foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                received |= b.Send(functionName);
            }
            if (!received) Engine.Trace("[error] animation event '" + functionName + "' on " + name + " has no receiver");
        }
    }
}
