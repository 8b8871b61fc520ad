// Stand-in for the game engine's modules that the scripts use: UI, navigation, scene loading and
// post-processing. Nothing is drawn; each keeps what the scripts set.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// The value is stored as set, with no limits. Unity's Slider clamps its value to its
        /// minValue and maxValue, which are 0 and 1 by default.
        /// </summary>
        public float value;
    }
}

namespace UnityEngine.AI
{
    // Walks straight towards its destination at its speed; there is no mesh to path over.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            // Always returns true and seeks no path, whereas Unity's agent plans a path over the
            // navigation mesh and can return false.
            return true;
        }

        internal override void Simulate(float deltaTime)
        {
            if (isStopped || destination == null)
            {
                return;
            }
            var way = destination.Value - transform.position;
            float step = speed * deltaTime;
            transform.position = way.magnitude <= step ? destination.Value : transform.position + way * (step / way.magnitude);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        // The build list, in order: each scene's name and the code that builds its objects.
        public static readonly List<(string name, Action build)> buildList = new List<(string name, Action build)>();
        static Scene active = new Scene { buildIndex = -1 };

        public static Scene GetActiveScene() => active;

        // Inside a frame the scene is replaced at its end.
        public static void LoadScene(int sceneBuildIndex)
        {
            if (Engine.inFrame)
            {
                Engine.pendingScene = sceneBuildIndex;
            }
            else
            {
                Open(sceneBuildIndex);
            }
        }

        public static void LoadScene(string sceneName) => LoadScene(buildList.FindIndex(scene => scene.name == sceneName));

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.loading = new AsyncOperation { scene = sceneBuildIndex };

        internal static void Open(int sceneBuildIndex)
        {
            foreach (var go in Engine.objects)
            {
                go.destroyed = true;
            }
            Engine.objects.Clear();
            Engine.pendingScene = -1;
            Engine.loading = null;
            active = new Scene { buildIndex = sceneBuildIndex, name = buildList[sceneBuildIndex].name };
            buildList[sceneBuildIndex].build();
        }
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessVolume : Behaviour
    {
        public PostProcessProfile profile = new PostProcessProfile();
    }

    public class PostProcessProfile
    {
        public readonly List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
        {
            outSetting = settings.OfType<T>().FirstOrDefault();
            return outSetting != null;
        }
    }

    public class PostProcessEffectSettings { }

    public class Vignette : PostProcessEffectSettings
    {
        public FloatParameter intensity = new FloatParameter();
        public ColorParameter color = new ColorParameter();
    }

    public class FloatParameter
    {
        public float value;
    }

    public class ColorParameter
    {
        public Color value;
    }
}
