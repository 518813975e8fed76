// Stand-in for the PathCreation plug-in: a path of points placed from its creator's object.
using System;
using UnityEngine;

namespace PathCreation
{
    public class PathCreator : MonoBehaviour
    {
        public VertexPath path;
    }

    [Serializable]
    public class VertexPath
    {
        public Transform transform;
        public Vector3[] localPoints;

        public int NumPoints => localPoints.Length;

        public Vector3 GetPoint(int index) => transform.position + localPoints[index];
    }
}
