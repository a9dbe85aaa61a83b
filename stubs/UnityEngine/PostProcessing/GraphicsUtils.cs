/*
 * Engine stand-in: GraphicsUtils of UnityEngine.PostProcessing, the one member that
 * MaterialFactory calls. Not the package's code.
 */
namespace UnityEngine.PostProcessing
{
    public static class GraphicsUtils
    {
        // Destroys the object at once.
        public static void Destroy(Object obj) { Engine.DestroyNow(obj); }
    }
}
