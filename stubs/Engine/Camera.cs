// Stand-in for the Unity engine's Camera: an orthographic view whose aspect comes from the screen size
// and the camera's viewport rect, with real conversions between screen, viewport and world points
// (screen (0,0) is the bottom-left corner). Nothing is rendered.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        // The stand-in does orthographic maths only.
        public bool orthographic = true;
        public float orthographicSize = 5f;

        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        Rect PixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);

        public float aspect => PixelRect.height > 0f ? PixelRect.width / PixelRect.height : 1f;

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 local = new Vector3((v.x * 2f - 1f) * orthographicSize * aspect, (v.y * 2f - 1f) * orthographicSize, v.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            return new Vector3(local.x / (2f * orthographicSize * aspect) + 0.5f, local.y / (2f * orthographicSize) + 0.5f, local.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3((s.x - PixelRect.x) / PixelRect.width, (s.y - PixelRect.y) / PixelRect.height, s.z);
        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(PixelRect.x + v.x * PixelRect.width, PixelRect.y + v.y * PixelRect.height, v.z);
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
        public Vector3 WorldToScreenPoint(Vector3 w) => ViewportToScreenPoint(WorldToViewportPoint(w));
    }
}
