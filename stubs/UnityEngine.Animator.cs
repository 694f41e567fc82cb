// Stand-in for Unity's Animator: the host gives it states with a length, an optional loop and
// events (a method name at a time); events reach the object as SendMessage while time passes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationState
    {
        public string name;
        public float length;
        public bool loop;
        public List<(float time, string method)> events = new List<(float, string)>();
    }

    public class Animator : Behaviour
    {
        [SerializeField]
        private List<AnimationState> _states = new List<AnimationState>();
        [SerializeField]
        private float _speed = 1f;
        [SerializeField]
        private RuntimeAnimatorController _controller;

        private AnimationState _current;
        private float _time;
        private bool _firstTick;

        public float speed { get { return _speed; } set { _speed = value; } }
        public RuntimeAnimatorController runtimeAnimatorController { get { return _controller; } set { _controller = value; } }

        /// <summary>
        /// The state playing now, for the host's screen.
        /// </summary>
        public string CurrentState { get { return _current?.name; } }

        /// <summary>
        /// Host side: the first state added is the default one. Events are pairs of time and method.
        /// </summary>
        public Animator AddState(string name, float length, bool loop = false, params (float, string)[] events)
        {
            _states.Add(new AnimationState { name = name, length = length, loop = loop, events = events.ToList() });
            return this;
        }

        /// <summary>
        /// An unknown name (a placeholder controller's state) just becomes the current state.
        /// </summary>
        public void Play(string stateName)
        {
            _current = _states.FirstOrDefault(s => s.name == stateName) ?? new AnimationState { name = stateName };
            _time = 0f;
            _firstTick = true;
        }

        public void Rebind()
        {
            _current = null;
            PlayDefault();
        }

        private void PlayDefault()
        {
            if (_current == null && _states.Count > 0)
            {
                Play(_states[0].name);
            }
        }

        private void OnEnable()
        {
            PlayDefault();
        }

        private void OnDisable()
        {
            _current = null;
        }

        private void Update()
        {
            AnimationState state = _current;
            if (state == null)
            {
                return;
            }
            float from = _time;
            float to = _time + Time.deltaTime * _speed;
            while (true)
            {
                float end = state.length > 0 && to >= state.length ? state.length : to;
                foreach (var e in state.events.Where(e => (e.time > from || (_firstTick && e.time == from)) && e.time <= end).ToList())
                {
                    _firstTick = false;
                    gameObject.SendMessage(e.method);
                    if (_current != state || _destroyed)
                    {
                        return;
                    }
                }
                _firstTick = false;
                if (state.loop && state.length > 0 && to >= state.length)
                {
                    to -= state.length;
                    from = 0f;
                    _firstTick = true;
                    continue;
                }
                _time = end;
                return;
            }
        }
    }
}
