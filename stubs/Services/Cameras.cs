// Plain stand-in for Unity's Standard Assets cameras: the follower base class with its target,
// and one follow camera that moves to its target and turns to its heading.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public abstract class AbstractTargetFollower : MonoBehaviour
    {
        public Transform m_Target;
    }

    public class FollowTargetCam : AbstractTargetFollower
    {
        public float moveSpeed = 20f;

        void Update()
        {
            if (m_Target == null) return;
            transform.position = Vector3.MoveTowards(transform.position, m_Target.position, moveSpeed * Time.deltaTime);
            transform.rotation = Quaternion.Euler(0, m_Target.eulerAngles.y, 0);
        }
    }
}
