// A plain stand-in for Unity's engine (UnityEngine), not the engine: an orthographic Camera that only maps points; nothing is drawn.
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public float aspect => (float)Screen.width / Screen.height;

        // The first enabled camera tagged "MainCamera" on an active object, else the first camera.
        public static Camera main
        {
            get
            {
                var cams = components.OfType<Camera>().Where(c => c.go.live).ToArray();
                return cams.FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")) ?? cams.FirstOrDefault();
            }
        }

        // Screen pixels of the orthographic view centred on the camera's position.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float h = orthographicSize, w = h * aspect;
            return new Vector3((position.x - c.x + w) / (2f * w) * Screen.width, (position.y - c.y + h) / (2f * h) * Screen.height, position.z - c.z);
        }
    }
}
