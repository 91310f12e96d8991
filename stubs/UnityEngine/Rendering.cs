// Stand-in for Unity's render pipeline packages (UnityEngine.Rendering and its Universal part):
// post-processing volumes, their profiles and effects, and the camera's renderer index. They
// record what the scripts set; nothing is rendered.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering
{
    public class VolumeComponent : ScriptableObject
    {
        public bool active = true;
    }

    public class VolumeProfile : ScriptableObject
    {
        public readonly List<VolumeComponent> components = new List<VolumeComponent>();

        public T Add<T>() where T : VolumeComponent, new()
        {
            T component = new T();
            components.Add(component);
            return component;
        }

        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }
    }

    public class Volume : Behaviour
    {
        public VolumeProfile sharedProfile;
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class LensDistortion : VolumeComponent
    {
    }

    public class ChromaticAberration : VolumeComponent
    {
    }

    public class UniversalAdditionalCameraData : Behaviour
    {
        /// <summary>The stand-in's own: the renderer that SetRenderer chose.</summary>
        public int rendererIndex;

        public void SetRenderer(int index) => rendererIndex = index;
    }
}
