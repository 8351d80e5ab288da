// Stand-in for the Unity engine: Camera, a pinhole camera at the transform's world pose looking along its forward axis.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f; // vertical, degrees
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;

        // The first enabled camera of an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType(typeof(Camera)))
                    if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)pixelWidth / pixelHeight;

        float TanHalf => MathF.Tan(fieldOfView * MathF.PI / 360f);

        // Ray from the near plane through the pixel (z of the position is ignored).
        public Ray ScreenPointToRay(Vector3 pos)
        {
            var r = transform.rotation;
            float dx = (2f * pos.x / pixelWidth - 1f) * TanHalf * aspect, dy = (2f * pos.y / pixelHeight - 1f) * TanHalf;
            var d = r * new Vector3(dx, dy, 1f);
            return new Ray(transform.position + d * nearClipPlane, d);
        }

        // Pixel x, y and depth along forward; points behind the camera get a negative z.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var r = transform.rotation;
            var p = position - transform.position;
            float x = Vector3.Dot(p, r * new Vector3(1f, 0f, 0f)), y = Vector3.Dot(p, r * new Vector3(0f, 1f, 0f)), z = Vector3.Dot(p, r * new Vector3(0f, 0f, 1f));
            float k = z * TanHalf;
            return new Vector3((x / (k * aspect) + 1f) * 0.5f * pixelWidth, (y / k + 1f) * 0.5f * pixelHeight, z);
        }
    }
}
