/*
 * Stores a straight waypoint connection as its two end cells plus the cells strictly between them.
 * The constructor orders the ends by squared distance from the origin, so the same pair given in
 * either order yields equal StartPos and EndPos, which is what Equals compares. Line, however, is
 * filled by stepping from the first constructor argument toward the second.
 */
using System;
using System.Collections.Generic;
using SollaRix.Services;
using UnityEngine;

namespace SollaRix.Client.GameMap.MapLoaders.Raid
{
    internal sealed class Edge : IEquatable<Edge>
    {
        internal readonly IntVector2 EndPos;
        internal readonly List<IntVector2> Line;
        internal readonly IntVector2 StartPos;


        public Edge(IntVector2 startPos, IntVector2 endPos)
        {
            if (startPos.SqrMagnitude() < endPos.SqrMagnitude())
            {
                StartPos = startPos;
                EndPos = endPos;
            }
            else
            {
                StartPos = endPos;
                EndPos = startPos;
            }

            Line = new List<IntVector2>();
            IntVector2 dir = endPos - startPos;
            IntVector2 chopped = dir;
            chopped.ChopOff();
            if (!CheckDir(dir, chopped))
            {
                Debug.LogError(string.Format("Edge {0}-{1} seems to be corrupted, map is not valid",
                    startPos, endPos));
                return;
            }

            IntVector2 curPos = startPos + chopped;

            // The walk stops only when it lands exactly on endPos. Example: with a chopped step of
            // (1,0) and dir (3,0) from (0,0), Line gets (1,0) and (2,0).
            while (curPos != endPos)
            {
                Line.Add(curPos);
                curPos += chopped;
            }
        }

        /// <summary>
        /// A zero 2D cross product over X and Z means chopped points along dir. Otherwise the edge
        /// is logged as corrupt and Line stays empty.
        /// </summary>
        private bool CheckDir(IntVector2 dir, IntVector2 chopped)
        {
            return (dir.X*chopped.Z - dir.Z*chopped.X) == 0;
        }

        public bool Equals(Edge other)
        {
            return other.StartPos == StartPos && other.EndPos == EndPos;
        }

        public bool EndSegmentContains(IntVector2 pos)
        {
            return StartPos == pos || EndPos == pos;
        }

        public int TotalLength
        {
            get { return 2 + Line.Count; }
        }
    }
}
