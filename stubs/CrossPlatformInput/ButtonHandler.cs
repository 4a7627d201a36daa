// Stand-in for Unity Standard Assets' CrossPlatformInput ButtonHandler: the component naming a virtual button.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class ButtonHandler : MonoBehaviour
    {
        public string Name;
    }
}
