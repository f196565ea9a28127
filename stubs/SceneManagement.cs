// Stand-in de UnityEngine.SceneManagement de Unity; UnityEngine.UI, .Rendering y .Tilemaps solo
// aparecen en usings y quedan vacíos.
using System;

namespace UnityEngine.UI { }
namespace UnityEngine.Rendering { }
namespace UnityEngine.Tilemaps { }

namespace UnityEngine.SceneManagement
{
    public struct Scene { public int buildIndex => 0; }

    public static class SceneManager
    {
        // La escena la vuelve a armar el arranque.
        public static Action construir;
        public static Scene GetActiveScene() => new Scene();
        public static void LoadScene(int sceneBuildIndex)
        {
            Console.WriteLine("LoadScene " + sceneBuildIndex);
            construir();
        }
    }
}
