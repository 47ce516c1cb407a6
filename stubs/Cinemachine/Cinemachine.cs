// Stand-in for the Cinemachine package (virtual cameras, tracked dolly, path): holds the values the game sets;
// nothing moves a camera.
using System;
using UnityEngine;

namespace Cinemachine
{
    public abstract class CinemachineVirtualCameraBase : MonoBehaviour
    {
        public int Priority = 10;
    }

    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
    {
        public Transform LookAt;
        // The body stage; the scene builder may set it, else it is made on first ask.
        [SerializeField] internal CinemachineTrackedDolly trackedDolly;

        public T GetCinemachineComponent<T>() where T : class
            => (trackedDolly ??= new CinemachineTrackedDolly()) as T;
    }

    [Serializable]
    public class CinemachineTrackedDolly
    {
        public float m_PathPosition;
    }

    public class CinemachinePath : MonoBehaviour
    {
        [Serializable]
        public struct Waypoint
        {
            public Vector3 position;
            public Vector3 tangent;
        }

        public Waypoint[] m_Waypoints = new Waypoint[0];
    }
}
