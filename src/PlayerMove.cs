/*
 * Moves the character from joystick input while the left mouse button or a touch is held and the
 * level is unfinished.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
	public float speed = 5f;

	private Vector3 moveDirection = Vector3.forward;

	private CharacterController characterController;

	private void Start()
	{
		characterController = GetComponent<CharacterController>();
	}

	private void Update()
	{
		if (!GameManager.singleton.levelComplite && Input.GetMouseButton(0))
		{
			Move();
		}
	}

	private void Move()
	{
		moveDirection = new Vector3(JoysticController.Instance.Horizontal(), 0f, JoysticController.Instance.Vertical());
		moveDirection = transform.TransformDirection(moveDirection);
		moveDirection *= speed;
		// A constant downward push keeps the CharacterController pressed to the ground. For
		// example, joystick (1,0) at speed 5 gives (5,-5,0) per second under identity rotation.
		moveDirection.y -= 5f;
		characterController.Move(moveDirection * Time.deltaTime);
	}
}
