/*
 * Serializable options for a gizmo: whether to draw it, its colour, its size and how long it
 * stays.
 */
using UnityEngine;
using System;

namespace SollaRix.Client.Character
{
    [Serializable]
    public class GizmoSettings
    {
        public bool DrawGizmo = false;
        public Color GizmoColor;
        public float GizmoSize;
        public float GizmoTimeBeforeDelete;
    }
}
