// Stand-in for Cinemachine's camera components: the scripts only switch their objects on and off.
using UnityEngine;

namespace Cinemachine {
    public class CinemachineBrain : MonoBehaviour { }

    public class CinemachineVirtualCamera : MonoBehaviour { }
}
