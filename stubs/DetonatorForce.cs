// Stand-in for the Detonator explosion kit's force component: the power and radius that the game sets.
using UnityEngine;

public class DetonatorForce : MonoBehaviour
{
	public float power, radius;
}
