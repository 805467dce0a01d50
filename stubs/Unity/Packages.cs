// Stand-in for Unity's audio mixer, URP volumes and lights, Timeline/Playables and Cinemachine packages
// (not their code): they keep what the scripts set, and the playable graph a host connects.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// SetFloat here stores any name and always returns true, unlike Unity, where it returns
        /// false for a name that is not an exposed parameter of the mixer.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}

namespace UnityEngine.Rendering
{
    public class VolumeComponent : ScriptableObject
    {
        public bool active = true;
    }

    public class VolumeProfile : ScriptableObject
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();
        /// <summary>
        /// Add here appends a second component of a type already in the list, and TryGet then gives
        /// the first one, unlike Unity, which throws when the profile already has that type.
        /// </summary>
        public T Add<T>() where T : VolumeComponent, new() { var c = new T(); components.Add(c); return c; }
        public bool TryGet<T>(out T component) where T : VolumeComponent => (component = components.OfType<T>().FirstOrDefault()) != null;
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class Bloom : VolumeComponent { }
    public class FilmGrain : VolumeComponent { }
    public class Vignette : VolumeComponent { }
    public class MotionBlur : VolumeComponent { }
    public class Light2D : Behaviour { }
}

namespace UnityEngine.Playables
{
    public struct FrameData { }

    public struct PlayableGraph
    {
        public static PlayableGraph Create() => new PlayableGraph();
        /// <summary>Connects source's output to an input port of destination (a host's call).</summary>
        public bool Connect(Playable source, int sourceOutputPort, Playable destination, int destinationInputPort)
        {
            // The stub ignores sourceOutputPort and records the link only on the destination's
            // input, so nothing on the source side shows it is connected.
            destination.node.inputs[destinationInputPort] = source;
            return true;
        }
    }

    public class PlayableBehaviour
    {
        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData) { }
    }

    public struct Playable
    {
        internal class Node { public PlayableBehaviour behaviour; public Playable[] inputs; public float[] weights; }
        internal Node node;
        public int GetInputCount() => node.inputs.Length;
        public float GetInputWeight(int inputIndex) => node.weights[inputIndex];
        public void SetInputWeight(int inputIndex, float weight) => node.weights[inputIndex] = weight;
        public Playable GetInput(int inputPort) => node.inputs[inputPort];
    }

    public struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        Playable playable;
        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0) => new ScriptPlayable<T>
        {
            playable = new Playable { node = new Playable.Node { behaviour = new T(), inputs = new Playable[inputCount], weights = new float[inputCount] } }
        };
        public T GetBehaviour() => (T)playable.node.behaviour;
        public static implicit operator Playable(ScriptPlayable<T> p) => p.playable;
        public static explicit operator ScriptPlayable<T>(Playable p) => p.node.behaviour is T ? new ScriptPlayable<T> { playable = p } : throw new InvalidCastException();
    }

    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }
}

namespace UnityEngine.Timeline
{
    using UnityEngine.Playables;

    [AttributeUsage(AttributeTargets.Class)] public class TrackClipTypeAttribute : Attribute { public TrackClipTypeAttribute(Type clipClass) { } }
    [AttributeUsage(AttributeTargets.Class)] public class TrackBindingTypeAttribute : Attribute { public TrackBindingTypeAttribute(Type type) { } }

    public abstract class TrackAsset : PlayableAsset
    {
        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount) => ScriptPlayable<PlayableBehaviour>.Create(graph, inputCount);
        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner) => CreateTrackMixer(graph, owner, 0);
    }
}

namespace Cinemachine
{
    public class CinemachineComponentBase : MonoBehaviour { }

    public class CinemachineFramingTransposer : CinemachineComponentBase
    {
        public Vector3 m_TrackedObjectOffset;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public int Priority = 10;
        public Transform Follow;
        /// <summary>The body component (a host adds it beside the camera).</summary>
        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase => GetComponent<T>();
    }

    public class CinemachineCameraOffset : MonoBehaviour
    {
        public Vector3 m_Offset;
    }

    public class CinemachineTargetGroup : MonoBehaviour
    {
        [Serializable] public struct Target { public Transform target; public float weight, radius; }
        public List<Target> m_Targets = new List<Target>();
        public void AddMember(Transform t, float weight, float radius) => m_Targets.Add(new Target { target = t, weight = weight, radius = radius });
    }
}
