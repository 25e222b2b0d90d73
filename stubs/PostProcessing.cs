// Stand-in for the post-processing package (UnityEngine.Rendering.PostProcessing): a volume, its
// profile and the vignette setting, keeping the values set; nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering.PostProcessing
{
    public class FloatParameter
    {
        public float value;
        public bool overrideState;
        public void Override(float x) { overrideState = true; value = x; }
    }

    public class PostProcessEffectSettings : Object { }

    public class Vignette : PostProcessEffectSettings
    {
        public FloatParameter intensity = new FloatParameter();
    }

    public class PostProcessProfile : Object
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();
        public T GetSetting<T>() where T : PostProcessEffectSettings { return settings.OfType<T>().FirstOrDefault(); }
        public T AddSettings<T>() where T : PostProcessEffectSettings, new() { var s = new T(); settings.Add(s); return s; }
    }

    public class PostProcessVolume : MonoBehaviour
    {
        public PostProcessProfile profile;
    }
}
