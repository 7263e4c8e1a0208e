/*
 * Lets a transform trail its target plus an offset, closing deltaTime × smooth of the gap each
 * frame.
 */
using UnityEngine;

public class PlayerNameDraw : MonoBehaviour
{
	public Transform target;

	public float smooth = 5f;

	public Vector3 offset = new Vector3(0f, 0f, 0f);

	private void Update()
	{
		transform.position = Vector3.Lerp(transform.position, target.position + offset, Time.deltaTime * smooth);
	}
}
