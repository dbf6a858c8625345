// Stand-in for UnityEngine's Camera: projection settings and ScreenPointToRay (perspective and orthographic) over the whole Screen.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        [SerializeField] float m_FieldOfView = 60f;
        [SerializeField] float m_OrthographicSize = 5f;
        [SerializeField] bool m_Orthographic;
        [SerializeField] float m_NearClipPlane = 0.3f;
        [SerializeField] float m_FarClipPlane = 1000f;
        [SerializeField] float m_Depth;

        public float fieldOfView { get => m_FieldOfView; set => m_FieldOfView = value; }
        public float orthographicSize { get => m_OrthographicSize; set => m_OrthographicSize = value; }
        public bool isOrthoGraphic { get => m_Orthographic; set => m_Orthographic = value; }
        public float nearClipPlane { get => m_NearClipPlane; set => m_NearClipPlane = value; }
        public float farClipPlane { get => m_FarClipPlane; set => m_FarClipPlane = value; }
        public float depth { get => m_Depth; set => m_Depth = value; }
        /// <summary>
        /// Read-only here and always the whole screen's width over height (1 with no height);
        /// Unity's aspect can be set and follows the camera's viewport.
        /// </summary>
        public float aspect => Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;

        // Ray from the near plane through the screen point (pixels, origin bottom-left).
        public Ray ScreenPointToRay(Vector3 position)
        {
            // Maps the point against the whole Screen, while Unity maps it against the camera's
            // pixel rect.
            float nx = Screen.width > 0 ? position.x / Screen.width * 2f - 1f : 0f;
            float ny = Screen.height > 0 ? position.y / Screen.height * 2f - 1f : 0f;
            var t = transform;
            if (m_Orthographic)
            {
                var local = new Vector3(nx * m_OrthographicSize * aspect, ny * m_OrthographicSize, m_NearClipPlane);
                return new Ray(t.position + t.rotation * local, t.forward);
            }
            float tan = Mathf.Sin(m_FieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
            var dir = new Vector3(nx * tan * aspect, ny * tan, 1f);
            return new Ray(t.position + t.rotation * (dir * m_NearClipPlane), t.rotation * dir);
        }
    }
}
