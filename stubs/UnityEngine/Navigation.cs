// Stand-in for the engine's navigation: an agent keeps its destination, speed and path; a path
// calculation gives the straight line between its ends, and fails when an end lies off the
// walkable areas a host has laid (with none laid, everywhere is walkable). Nothing moves by itself.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

    public class NavMeshPath
    {
        public Vector3[] corners { get; internal set; } = new Vector3[0];
        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
        public void ClearCorners() { corners = new Vector3[0]; status = NavMeshPathStatus.PathInvalid; }
    }

    public static class NavMesh
    {
        /// <summary>Walkable areas laid by Host.SetNavMesh.</summary>
        internal static readonly List<Bounds> areas = new List<Bounds>();

        private static bool OnMesh(Vector3 position)
        {
            if (areas.Count == 0) return true;
            foreach (Bounds area in areas) if (area.Contains(position)) return true;
            return false;
        }

        /// <summary>
        /// areaMask is ignored here; Unity only lets the path cross areas whose bits the mask sets.
        /// </summary>
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            if (!OnMesh(sourcePosition) || !OnMesh(targetPosition))
            {
                path.ClearCorners();
                return false;
            }
            path.corners = new[] { sourcePosition, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }
    }

    public partial class NavMeshAgent : Behaviour
    {
        private Vector3 target;
        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float baseOffset { get; set; }
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public bool autoBraking { get; set; } = true;
        public bool isStopped { get; private set; }
        public Vector3 velocity { get; set; }
        public Vector3 desiredVelocity { get { return isStopped ? Vector3.zero : (target - transform.position).normalized * speed; } }
        public NavMeshPath path { get; set; } = new NavMeshPath();
        public bool hasPath { get { return path.corners.Length > 0; } }
        /// <summary>
        /// Always false here; in Unity it is true while a requested path is still being computed.
        /// </summary>
        public bool pathPending { get { return false; } }
        public Vector3 destination { get { return target; } set { SetDestination(value); } }
        /// <summary>
        /// The setter drops its value; in Unity it moves the agent's simulated position.
        /// </summary>
        public Vector3 nextPosition { get { return transform.position; } set { } }
        public Vector3 steeringTarget { get { return path.corners.Length > 1 ? path.corners[1] : target; } }
        public float remainingDistance { get { return Vector3.Distance(transform.position, target); } }
        public bool SetDestination(Vector3 position)
        {
            target = position;
            isStopped = false;
            return NavMesh.CalculatePath(transform.position, position, -1, path);
        }
        public bool SetPath(NavMeshPath newPath)
        {
            path = newPath;
            if (newPath.corners.Length > 0) target = newPath.corners[newPath.corners.Length - 1];
            isStopped = false;
            return newPath.status != NavMeshPathStatus.PathInvalid;
        }
        public bool CalculatePath(Vector3 targetPosition, NavMeshPath newPath) { return NavMesh.CalculatePath(transform.position, targetPosition, -1, newPath); }
        public void ResetPath() { path = new NavMeshPath(); }
        public void Stop() { isStopped = true; }
        public void Stop(bool stopUpdates) { isStopped = true; }
        public void Resume() { isStopped = false; }
        /// <summary>
        /// Always reports success here; Unity returns false when no navmesh lies near the new
        /// position.
        /// </summary>
        public bool Warp(Vector3 newPosition) { transform.position = newPosition; return true; }
    }
}
