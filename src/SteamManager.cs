/*
 * Declares an empty component that Unity allows at most once per GameObject.
 */
using UnityEngine;

[DisallowMultipleComponent]
class SteamManager : MonoBehaviour
{
}
