// Stand-in for Unity's Input System package (not its code): actions bound to control paths and
// composites, the devices' control state a host sets, and the control scheme switch between devices.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem.Users;

namespace UnityEngine.InputSystem
{
    public enum InputActionType { Value, Button, PassThrough }
    public enum InputActionPhase { Disabled, Waiting, Started, Performed, Canceled }

    public class InputDevice { }
    public class Keyboard : InputDevice { public static Keyboard current { get; } = new Keyboard(); }
    public class Mouse : InputDevice { public static Mouse current { get; } = new Mouse(); }
    /// <summary>
    /// Each current is a fixed instance that is never null, unlike Unity, where current is null
    /// while no device of that kind is connected.
    /// </summary>
    public class Gamepad : InputDevice { public static Gamepad current { get; } = new Gamepad(); }

    /// <summary>The state of every control by path, and the routing of a change to the enabled actions.</summary>
    internal static class Devices
    {
        internal static readonly Dictionary<string, Vector2> controls = new Dictionary<string, Vector2>();
        internal static readonly List<InputAction> enabled = new List<InputAction>();
        internal static string scheme = "Keyboard&Mouse";

        internal static void Reset()
        {
            controls.Clear();
            enabled.Clear();
            scheme = "Keyboard&Mouse";
        }

        internal static Vector2 Read(string path)
        {
            if (controls.TryGetValue(path, out var v)) return v;
            if (path.EndsWith("/x") || path.EndsWith("/y"))
            {
                controls.TryGetValue(path.Substring(0, path.Length - 2), out var stick);
                return new Vector2(path.EndsWith("/x") ? stick.x : stick.y, 0f);
            }
            return Vector2.zero;
        }

        internal static void Set(string path, Vector2 value)
        {
            controls[path] = value;
            bool gamepad = path.StartsWith("<Gamepad>");
            string newScheme = gamepad ? "Gamepad" : "Keyboard&Mouse";
            if (newScheme != scheme)
            {
                scheme = newScheme;
                InputUser.Raise(gamepad ? Gamepad.current : path.StartsWith("<Mouse>") ? Mouse.current : (InputDevice)Keyboard.current);
            }
            foreach (var action in enabled.ToList())
                if (action.enabled) action.Update();
        }
    }

    public class InputAction
    {
        public struct CallbackContext
        {
            internal InputAction action;
            internal InputActionPhase phase;
            public bool started => phase == InputActionPhase.Started;
            public bool performed => phase == InputActionPhase.Performed;
            public bool canceled => phase == InputActionPhase.Canceled;
            public T ReadValue<T>() where T : struct => action.ReadValue<T>();
        }

        public struct CompositeSyntax
        {
            internal List<(string part, string path)> parts;
            public CompositeSyntax With(string name, string binding)
            {
                parts.Add((name.ToLowerInvariant(), binding));
                return this;
            }
        }

        class Binding { public string path, composite; public List<(string part, string path)> parts; }

        readonly List<Binding> bindings = new List<Binding>();
        Vector2 value;
        bool isEnabled;

        public string name { get; }
        public InputActionType type { get; }
        public InputActionMap actionMap { get; internal set; }
        public bool enabled => isEnabled;

        public event Action<CallbackContext> started, performed, canceled;

        public InputAction(string name = null, InputActionType type = InputActionType.Value)
        {
            this.name = name;
            this.type = type;
        }

        public void AddBinding(string path) => bindings.Add(new Binding { path = path });
        public CompositeSyntax AddCompositeBinding(string composite)
        {
            var b = new Binding { composite = composite, parts = new List<(string, string)>() };
            bindings.Add(b);
            return new CompositeSyntax { parts = b.parts };
        }

        /// <summary>Enabling takes the controls' present state without raising anything.</summary>
        public void Enable()
        {
            if (isEnabled) return;
            isEnabled = true;
            // In Unity, a Value action's initial state check can start and perform on enable when
            // a bound control is already actuated, which never happens here.
            value = Evaluate();
            Devices.enabled.Add(this);
        }
        public void Disable()
        {
            isEnabled = false;
            Devices.enabled.Remove(this);
        }

        public T ReadValue<T>() where T : struct
        {
            Vector2 v = isEnabled ? Evaluate() : Vector2.zero;
            return (T)(typeof(T) == typeof(float) ? (object)v.x : v);
        }

        float Part(Binding b, string part) => b.parts.Where(p => p.part == part).Select(p => Devices.Read(p.path).magnitude).DefaultIfEmpty(0f).Max();
        Vector2 Evaluate()
        {
            Vector2 best = Vector2.zero;
            foreach (var b in bindings)
            {
                Vector2 v = b.composite == null ? Devices.Read(b.path)
                    : b.composite == "1DAxis" ? new Vector2(Part(b, "positive") - Part(b, "negative"), 0f)
                    : new Vector2(Part(b, "right") - Part(b, "left"), Part(b, "up") - Part(b, "down"));
                if (b.composite == "2DVector" && v.magnitude > 1f) v = v.normalized;
                if (v.magnitude > best.magnitude) best = v;
            }
            return best;
        }

        internal void Update()
        {
            Vector2 old = value;
            value = Evaluate();
            if (type == InputActionType.Button)
            {
                // A single 0.5 threshold serves for both press and release, unlike Unity, whose
                // default release point sits below the press point.
                bool was = old.magnitude >= 0.5f, now = value.magnitude >= 0.5f;
                if (now && !was) { Raise(started, InputActionPhase.Started); Raise(performed, InputActionPhase.Performed); }
                else if (was && !now) Raise(canceled, InputActionPhase.Canceled);
            }
            else if (value != old)
            {
                if (value == Vector2.zero) Raise(canceled, InputActionPhase.Canceled);
                else
                {
                    if (old == Vector2.zero) Raise(started, InputActionPhase.Started);
                    Raise(performed, InputActionPhase.Performed);
                }
            }
        }

        void Raise(Action<CallbackContext> handlers, InputActionPhase phase)
        {
            if (handlers == null) return;
            foreach (Action<CallbackContext> h in handlers.GetInvocationList())
            {
                try { h(new CallbackContext { action = this, phase = phase }); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    public sealed class InputActionMap
    {
        public string name { get; }
        public List<InputAction> actions { get; } = new List<InputAction>();
        bool isEnabled;
        public bool enabled => isEnabled;
        public InputActionMap(string name) { this.name = name; }
        public InputAction AddAction(string name, InputActionType type = InputActionType.Value)
        {
            var a = new InputAction(name, type) { actionMap = this };
            actions.Add(a);
            return a;
        }
        public void Enable() { isEnabled = true; actions.ForEach(a => a.Enable()); }
        public void Disable() { isEnabled = false; actions.ForEach(a => a.Disable()); }
    }

    public class InputActionAsset : ScriptableObject
    {
        public List<InputActionMap> actionMaps { get; } = new List<InputActionMap>();
        public InputActionMap AddActionMap(string name)
        {
            var m = new InputActionMap(name);
            actionMaps.Add(m);
            return m;
        }
        public void Enable() => actionMaps.ForEach(m => m.Enable());
        public void Disable() => actionMaps.ForEach(m => m.Disable());
        internal override void OnDestroyed() => Disable();
    }

    public class PlayerInput : MonoBehaviour
    {
        /// <summary>
        /// Every PlayerInput reports the one global scheme, unlike Unity, where each player keeps
        /// its own control scheme.
        /// </summary>
        public string currentControlScheme => Devices.scheme;
    }
}

namespace UnityEngine.InputSystem.Users
{
    public enum InputUserChange { ControlSchemeChanged }

    public struct InputControlScheme
    {
        public string name { get; internal set; }
    }

    public struct InputUser
    {
        public InputControlScheme? controlScheme { get; internal set; }
        public static event Action<InputUser, InputUserChange, InputDevice> onChange;
        internal static void Raise(InputDevice device) =>
            onChange?.Invoke(new InputUser { controlScheme = new InputControlScheme { name = Devices.scheme } }, InputUserChange.ControlSchemeChanged, device);
    }
}
