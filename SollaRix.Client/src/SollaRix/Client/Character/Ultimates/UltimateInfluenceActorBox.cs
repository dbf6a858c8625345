/*
 * Box-shaped ultimate actor whose per-frame logic and trigger response come from outside through
 * the UpdateAction and OnCollision delegates. Unity's Update and OnTriggerEnter only forward to
 * those delegates, and both start as no-ops. On Start, the nested CBilletDesc builds a flat
 * four-vertex quad from Size. Its implicit conversion to Mesh then fills the MeshFilter's shared
 * mesh. CBilletDesc can also merge more quads into the same mesh through Add, shifting their
 * triangle indices.
 */
using UnityEngine;
using System;
using SollaRix.Client.Mechanics.TrapControllers;

namespace SollaRix.Client.Character.Ultimates
{
    [RequireComponent(typeof(BoxCollider), typeof(Rigidbody))]
    [RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
	public class UltimateInfluenceActorBox : TrapMissleObstacle, ITrapDestructor
	{
        /// <summary>
        /// Invoked directly every frame with no null check, so the no-op default lets the box run
        /// before any caller assigns logic; assigning null here would make Update throw.
        /// </summary>
        private Action _updateAction = () => { };
        private Action<Collider> _onCollision = (otherCollider) => { };
		/// <summary>
		/// Read only once, in Start, so changes made afterwards do not reshape the mesh. X and y
		/// are the quad's centre, not its corner, and width and height are its full extents.
		/// </summary>
		public Rect Size = new Rect(0, 0, 5, 5);

        #region Implementation of ITrapDestructor

        public IUnitTrapDestructor UnitTrapDestructor { get; set; }

        #endregion

        public Action UpdateAction { get { return _updateAction; } set { _updateAction = value; } }
        public Action<Collider> OnCollision { get { return _onCollision; } set { _onCollision = value; } }
        public Transform Transform { get { return transform; } }

        protected void Start()
        {
            // The implicit CBilletDesc-to-Mesh conversion runs here, so each box builds its own
            // new Mesh. Using sharedMesh puts that mesh on the filter without Unity making a
            // per-renderer copy.
            GetComponent<MeshFilter>().sharedMesh = new CBilletDesc(Size);
        }

        protected void Update()
        {
            _updateAction();
        }

        protected void OnTriggerEnter(Collider otherCollider)
        {
            // RequireComponent guarantees a BoxCollider and a Rigidbody, so Unity can deliver
            // trigger events to this method.
            _onCollision(otherCollider);
        }

        /// <summary>
        /// Holds quad geometry in plain arrays and turns it into a Unity Mesh on demand. Several
        /// instances can be merged through Add before converting.
        /// </summary>
        private class CBilletDesc
        {
            /// <summary>
            /// UVs are inset by 0.002 from each texture edge, so the default rectangle spans 0.002
            /// to 0.998 on both axes.
            /// </summary>
            private const float UVBORDERS_OFFSETS = 0.002f;
            private const float UVBORDERS_FAR = 0.998f;

            private Mesh m_mesh;
            private Vector3[] m_verts = new Vector3[4];
            private Vector4[] m_tangents = new Vector4[4];
            private Vector2[] m_uv1 = new Vector2[4];
            private Vector2[] m_uv2 = new Vector2[4];
            private int[] m_tris = new int[6];

            /// <summary>
            /// With Rect(0, 0, 5, 5), halfDiagonal is (2.5, 2.5) and halfAntiDiagonal is (2.5,
            /// -2.5). The corners come out as (-2.5,-2.5), (2.5,-2.5), (2.5,2.5) and (-2.5,2.5),
            /// going round the quad in order. Vector2 converts to Vector3 with z of 0, so the quad
            /// lies in the local XY plane.
            /// </summary>
            public CBilletDesc(Rect rect)
            {
                var origin = new Vector2(rect.x, rect.y);
                var halfDiagonal = new Vector2(rect.width * 0.5f, rect.height * 0.5f);
                var halfAntiDiagonal = new Vector2(rect.width * 0.5f, -rect.height * 0.5f);

                m_verts[0] = origin - halfDiagonal;
                m_verts[1] = origin + halfAntiDiagonal;
                m_verts[2] = origin + halfDiagonal;
                m_verts[3] = origin - halfAntiDiagonal;

                for (int i = 0; i < m_tangents.Length; i++)
                {
                    m_tangents[i] = Vector3.up;
                }

                FillDefaultUV(m_uv1);
                FillDefaultUV(m_uv2);

                // The two triangles 0-1-2 and 0-2-3 share the diagonal from corner 0 to corner 2
                // and cover the quad.
                m_tris[0] = 0;
                m_tris[1] = 1;
                m_tris[2] = 2;
                m_tris[3] = 0;
                m_tris[4] = 2;
                m_tris[5] = 3;
            }

            private static void FillDefaultUV(Vector2[] uv)
            {
                uv[0] = new Vector2(UVBORDERS_OFFSETS, UVBORDERS_OFFSETS);
                uv[1] = new Vector2(UVBORDERS_FAR, UVBORDERS_OFFSETS);
                uv[2] = new Vector2(UVBORDERS_FAR, UVBORDERS_FAR);
                uv[3] = new Vector2(UVBORDERS_OFFSETS, UVBORDERS_FAR);
            }

            private static Rect ReadUVRect(Vector2[] uv)
            {
                // With the default UVs, this yields Rect(0.002, 0.002, 0.996, 0.996): width is
                // taken from corners 0 and 1, and height from corners 0 and 3.
                return new Rect(uv[0].x, uv[0].y, uv[1].x - uv[0].x, uv[3].y - uv[0].y);
            }

            private static void WriteUVRect(Vector2[] uv, Rect? uvRect)
            {
                // A null rect leaves the existing UVs untouched, so callers can pass null to skip
                // a channel.
                if (!uvRect.HasValue)
                {
                    return;
                }
                var rect = uvRect.Value;
                uv[3] = new Vector2(rect.x, rect.y);
                uv[2] = new Vector2(rect.x + rect.width, rect.y);
                uv[1] = new Vector2(rect.x + rect.width, rect.y + rect.height);
                uv[0] = new Vector2(rect.x, rect.y + rect.height);
            }

            public Rect GetUV1()
            {
                return ReadUVRect(m_uv1);
            }

            public Rect GetUV2()
            {
                return ReadUVRect(m_uv2);
            }

            public void SetUV1(Rect? uvRect)
            {
                WriteUVRect(m_uv1, uvRect);
            }

            public void SetUV2(Rect? uvRect)
            {
                WriteUVRect(m_uv2, uvRect);
            }

            protected static T[] JoinArrays<T>(T[] a1, T[] a2)
            {
                int firstLength = a1 == null ? 0 : a1.Length;
                int secondLength = a2 == null ? 0 : a2.Length;
                var joined = new T[firstLength + secondLength];
                // Returns null rather than an empty array when both inputs are null or empty.
                if (joined.Length == 0)
                {
                    return null;
                }
                if (a1 != null)
                {
                    a1.CopyTo(joined, 0);
                }
                if (a2 != null)
                {
                    a2.CopyTo(joined, firstLength);
                }
                return joined;
            }

            public void Add(CBilletDesc billet)
            {
                if (billet == null)
                {
                    return;
                }
                // The offset is read before m_verts grows, because the appended triangles must
                // point past the original vertices. For example, merging one quad into another
                // gives offset 4, turns 0,1,2,0,2,3 into 4,5,6,4,6,7, and leaves 8 vertices and 12
                // indices.
                int vertexOffset = m_verts.Length;
                m_verts = JoinArrays(m_verts, billet.m_verts);
                m_tangents = JoinArrays(m_tangents, billet.m_tangents);
                m_uv1 = JoinArrays(m_uv1, billet.m_uv1);
                m_uv2 = JoinArrays(m_uv2, billet.m_uv2);
                var shiftedTris = new int[billet.m_tris.Length];
                for (int i = 0; i < billet.m_tris.Length; i++)
                {
                    shiftedTris[i] = billet.m_tris[i] + vertexOffset;
                }
                m_tris = JoinArrays(m_tris, shiftedTris);
            }

            public static implicit operator Mesh(CBilletDesc billet)
            {
                // A single Mesh is created once and reused, so converting again updates the same
                // mesh instead of allocating a new one.
                if (billet.m_mesh == null)
                {
                    billet.m_mesh = new Mesh();
                }
                // Clones are assigned so later edits to these arrays do not change the mesh until
                // it is converted again. Vertices are set before triangles because Unity checks
                // triangle indices against the current vertex count.
                billet.m_mesh.vertices = (Vector3[])billet.m_verts.Clone();
                billet.m_mesh.uv = (Vector2[])billet.m_uv1.Clone();
                billet.m_mesh.uv2 = (Vector2[])billet.m_uv2.Clone();
                billet.m_mesh.tangents = (Vector4[])billet.m_tangents.Clone();
                billet.m_mesh.triangles = (int[])billet.m_tris.Clone();
                // Normals and bounds are derived from the new vertices and triangles, so both
                // calls must follow the array assignments.
                billet.m_mesh.RecalculateNormals();
                billet.m_mesh.RecalculateBounds();
                return billet.m_mesh;
            }
        }
    }
}
