// Stand-ins for Unity's standard-asset camera scripts. The game only switches them on and off, so
// they do nothing here.
using UnityEngine;

public class SmoothFollowCS : MonoBehaviour { }

public class OrbitCamera : MonoBehaviour { }
