// Stand-in for the BlurEffect image effect from the standard assets: only `enabled` is used; nothing is rendered.
using UnityEngine;

public class BlurEffect : MonoBehaviour {}
