// Stand-in for the Unity engine (UnityEngine): the Animator's parameters, with host-given clip events in place of clips.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // A clip event the host gives: `method` is sent after `parameter` (a trigger) is set, or
        // every `time` seconds while `parameter` (a bool) is true.
        [Serializable]
        internal class HostClipEvent
        {
            public string parameter;
            public int id;
            public bool whileBool;
            public float time;
            public string method;
        }

        [SerializeField] List<HostClipEvent> _hostEvents = new List<HostClipEvent>();

        readonly HashSet<int> triggers = new HashSet<int>();
        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        readonly List<KeyValuePair<string, float>> pending = new List<KeyValuePair<string, float>>(); // method, seconds left
        readonly Dictionary<HostClipEvent, float> boolTimers = new Dictionary<HostClipEvent, float>();

        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }

        public void SetTrigger(int id)
        {
            triggers.Add(id);
            foreach (var e in _hostEvents)
            {
                if (e.whileBool || e.id != id) continue;
                // A trigger that has a host event is cleared at once here, unlike Unity, where a
                // trigger stays set until a transition uses it or ResetTrigger clears it.
                triggers.Remove(id);
                pending.Add(new KeyValuePair<string, float>(e.method, e.time));
            }
        }

        public void ResetTrigger(int id) { triggers.Remove(id); }

        /// <summary>
        /// Any id is stored and read back here without a warning, while Unity warns when the
        /// controller has no such parameter.
        /// </summary>
        public void SetBool(int id, bool value) { bools[id] = value; }

        public bool GetBool(int id)
        {
            bool value;
            return bools.TryGetValue(id, out value) && value;
        }

        // CRC-32 (IEEE, as zlib) of the UTF-8 name, so that names and ids meet.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return unchecked((int)~crc);
        }

        internal void HostAddTriggerEvent(string trigger, float delay, string method)
        {
            _hostEvents.Add(new HostClipEvent { parameter = trigger, id = StringToHash(trigger), time = delay, method = method });
        }

        internal void HostAddBoolEvent(string boolName, float interval, string method)
        {
            _hostEvents.Add(new HostClipEvent { parameter = boolName, id = StringToHash(boolName), whileBool = true, time = interval, method = method });
        }

        void Update()
        {
            float dt = Time.deltaTime;
            var due = new List<string>();

            for (int i = 0; i < pending.Count; i++)
            {
                float left = pending[i].Value - dt;
                if (left <= 1e-5f) { due.Add(pending[i].Key); pending.RemoveAt(i--); }
                else pending[i] = new KeyValuePair<string, float>(pending[i].Key, left);
            }

            foreach (var e in _hostEvents)
            {
                if (!e.whileBool) continue;
                if (!GetBool(e.id) || e.time <= 0f) { boolTimers.Remove(e); continue; }
                float t;
                boolTimers.TryGetValue(e, out t);
                for (t += dt; t >= e.time - 1e-5f; t -= e.time) due.Add(e.method);
                boolTimers[e] = t;
            }

            foreach (var method in due)
            {
                try { gameObject.SendMessage(method); }
                catch (Exception ex) { Debug.LogException(ex); }
            }
        }

        // As in Unity (keepAnimatorStateOnDisable false), a disabled Animator starts over.
        void OnDisable()
        {
            triggers.Clear();
            bools.Clear();
            pending.Clear();
            boolTimers.Clear();
        }
    }
}
