// Stand-in for the AR camera SDK's virtual button (Vuforia, once called QCAR): the type that
// IVirtualButtonEventHandler names. The scene has none.
using UnityEngine;

public class VirtualButtonBehaviour : MonoBehaviour
{
}
