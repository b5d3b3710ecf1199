/*
 * Virtual joystick driven by pointer callbacks. Pointer down and move place the thumb (the first
 * child Button) at the tracked touch, pulling it back to aRadius when it lands farther out.
 * Pointer up recenters it. Each frame, Update turns the thumb's offset from the center into the
 * unit vector dir, or zero when inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class Joystick : MonoBehaviour
{
    Button thumb;
    public Image background;
    private Touch touch;
    /// <summary>
    /// 抬杆范围
    /// </summary>
    public float radius;
    /// <summary>
    /// 触摸区域范围
    /// </summary>
    public float aRadius;
    Vector2 pos;
    float fRadius;

    public bool jActive;

    public Vector2 dir;

    bool thumbActive = false;

    public Text debugText;

    // Use this for initialization
    void Start()
    {
        thumb = transform.GetChild(0).GetComponent<Button>();
    }

    // Update is called once per frame
    void Update()
    {


        if (!jActive)
        {
            dir = new Vector3(0, 0, 0);
        }
        else
        {
            // Normalized, so dir carries only direction and not how far the thumb is pushed.
            dir = (thumb.transform.position - transform.position).normalized;
        }
    }


    public void OnPointerUP()
    {
        jActive = false;
        thumb.transform.localPosition = Vector3.zero;
    }

    public void OnPointerDown()
    {
        jActive = true;
        debugText.text = "Android";
        // The newest touch is taken as the controlling finger, and its fingerId is used afterwards
        // to follow it.
        touch = Input.GetTouch(Input.touchCount - 1);
        thumb.transform.position = touch.position;
        Vector2 v = new Vector2(transform.position.x, transform.position.y);
        Vector2 dir = (touch.position - v).normalized;
        // With the center at (100,100), a touch at (200,100) and aRadius 50, the distance is 100 >
        // 50, so the thumb is set to local (50,0).
        if (Mathf.Abs(Vector3.Distance(touch.position, transform.position)) > aRadius)
        {
            thumb.transform.localPosition = dir * aRadius;
        }

    }

    public void OnPointerMove()
    {
        jActive = true;
        for (int i = 0; i < Input.touchCount; i++)
        {
            // Looks up the touch with the stored fingerId so other fingers don't move this stick.
            if (Input.GetTouch(i).fingerId == touch.fingerId) touch = Input.GetTouch(i);
        }
        thumb.transform.position = touch.position;
        Vector2 v = new Vector2(transform.position.x, transform.position.y);
        Vector2 dir = (touch.position - v).normalized;
        if (Mathf.Abs(Vector3.Distance(touch.position, transform.position)) > aRadius)
        {
            thumb.transform.localPosition = dir * aRadius;
        }

    }
}
