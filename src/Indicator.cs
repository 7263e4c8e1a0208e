/*
 * Each frame projects obj onto the main camera's screen. When it is in front and inside the
 * screen, the on-screen image sits on it; otherwise the off-screen image is clamped 10 pixels
 * inside the edge it passed and turned toward the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Indicator : MonoBehaviour
{

    public Image OnScreenSprite;
    public Image OffScreenSprite;
    public GameObject obj;
    public Vector3 objectPoolPos;
    Vector3 screenCenter = new Vector3(Screen.width, Screen.height, 0) * 0.5f;

    void Start()
    {
        obj = gameObject;
    }

    void Update()
    {
        PlaceIndicators();
    }

    void PlaceIndicators()
    {
        Vector3 screenpos = Camera.main.WorldToScreenPoint(obj.transform.position);
        if (screenpos.z > 0 && screenpos.x < Screen.width && screenpos.x > 0 && screenpos.y < Screen.height && screenpos.y > 0)
        {

            OffScreenSprite.enabled = false;
            OnScreenSprite.enabled = true;
            OnScreenSprite.rectTransform.position = screenpos;
        }
        else
        {
            PlaceOffscreen(screenpos);
        }
    }

    void PlaceOffscreen(Vector3 screenpos)
    {

        if (screenpos.z < 0f)
        {
            // A negative z means the object is behind the camera, so x and y are negated before
            // clamping.
            screenpos *= -1;
        }

        float x = screenpos.x;
        float y = screenpos.y;
        float margin = 10;

        // An axis already inside the screen keeps its coordinate; only the axes that overshoot are
        // pinned to the margin.
        if (screenpos.x > Screen.width)
        {
            x = Screen.width - margin;
        }
        if (screenpos.x < 0)
        {
            x = margin;
        }
        if (screenpos.y > Screen.height)
        {
            y = Screen.height - margin;
        }
        if (screenpos.y < 0)
        {
            y = margin;
        }

        OffScreenSprite.enabled = true;
        OnScreenSprite.enabled = false;

        Vector3 local = Camera.main.transform.InverseTransformPoint(obj.transform.position);
        // Uses camera-space x and y; with the extra 180, an object straight to the right gives 0
        // degrees and straight up gives 90.
        float angle = -Mathf.Atan2(local.x, local.y) * Mathf.Rad2Deg - 90;
        OffScreenSprite.rectTransform.eulerAngles = new Vector3(0, 0, angle + 180);
        OffScreenSprite.transform.position = new Vector3(x, y);

    }
}
