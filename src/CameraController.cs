using UnityEngine;

/// <summary>
/// Keeps the camera at offset from its target; PlayerController scales offset by multiplyCoef at
/// each level up.
/// </summary>
public class CameraController : MonoBehaviour
{
	public Transform target;

	public Vector3 offset;

	public float multiplyCoef = 1.2f;

	private void LateUpdate()
	{
		transform.position = target.position + offset;
	}
}
