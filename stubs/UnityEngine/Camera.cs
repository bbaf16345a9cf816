// Stand-in for UnityEngine.Camera (no rendering): Camera.main is the enabled camera on an active object tagged
// "MainCamera", else the first enabled active camera.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in EngineHost.s_objects)
                {
                    if (!go.activeInHierarchy)
                        continue;
                    foreach (Component c in go.m_components)
                        if (c is Camera cam && cam.enabled)
                        {
                            if (go.tag == "MainCamera")
                                return cam;
                            if (first == null)
                                first = cam;
                        }
                }
                return first;
            }
        }
    }
}
