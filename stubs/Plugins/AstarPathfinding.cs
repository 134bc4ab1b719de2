// Stand-in for the A* Pathfinding Project's Seeker (namespace Pathfinding), not the library: no
// navigation graph is built here, so a path asked for runs straight from its start to its end.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public class Path
    {
        public List<Vector3> vectorPath = new List<Vector3>();
    }

    public class Seeker : MonoBehaviour
    {
        public Path lastPath;

        public Path StartPath(Vector3 start, Vector3 end)
        {
            lastPath = new Path();
            lastPath.vectorPath.Add(start);
            lastPath.vectorPath.Add(end);
            return lastPath;
        }
    }
}
