/*
 * Turns pointer input on a joystick background into a movement vector on the x and z axes:
 * pressing moves the background to the touch, dragging sets the vector and releasing zeroes it.
 * Horizontal and Vertical return the stick's value for their axis, or the standard input axis when
 * that value is zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JoysticController : MonoBehaviour,IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    private Vector3 _inputVector;

    public Vector3 InputVector
    {
        get
        {
            return _inputVector;
        }
    }

    public static JoysticController Instance;
    public Image ImgBg;

    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
        }
    }

    public void OnDrag(PointerEventData e)
    {
        Vector2 pos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(ImgBg.rectTransform, e.position, e.pressEventCamera, out pos))
        {
            pos.x = pos.x / ImgBg.rectTransform.sizeDelta.x;
            pos.y = pos.y / ImgBg.rectTransform.sizeDelta.y;

            // The offsets centre the range for a pivot at the image's bottom-right; a drag to the
            // far top-left corner gives (-1, 0, 1), which the next line scales to length 1.
            _inputVector = new Vector3(pos.x * 2 + 1, 0, pos.y * 2 - 1);
            _inputVector = (_inputVector.magnitude > 1.0f) ? _inputVector.normalized : _inputVector;
        }
    }

    public void OnPointerUp(PointerEventData e)
    {
        _inputVector = Vector3.zero;
    }

    public float Horizontal()
    {
        if (_inputVector.x != 0)
        {
            return _inputVector.x;
        }

        return Input.GetAxis("Horizontal");

    }

    public float Vertical()
    {
        if (_inputVector.z != 0)
        {
            return _inputVector.z;
        }

        return Input.GetAxis("Vertical");
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Vector2 touchPoint = eventData.position;
        ImgBg.rectTransform.position = touchPoint;

    }



}
