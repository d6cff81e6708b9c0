// Stand-in for CN Controls (CnControls), written from its callers: the on-screen pedal axis and the gear buttons.
using UnityEngine;

namespace CnControls
{
    public class DpadAxis : MonoBehaviour
    {
        public float AxisMultiplier = 1;
    }

    public class TwoStateButton : MonoBehaviour
    {
    }
}
