/*
 * A horizontal steering control. Pressing or dragging on the background image turns the pointer
 * position into an x value from -1 to 1, stored in InputDirection. It slides the knob, child 0, by
 * up to a third of the image width and tilts the wheel image, child 1; release resets all three to
 * zero. Start relies on that child order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class JoyControl : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    private Image bgImg;
    private Image JoyImg;
    private Image wheelImg;

    public Vector3 InputDirection { set; get; }

    void Start()
    {
        bgImg = GetComponent<Image>();
        JoyImg = transform.GetChild(0).GetComponent<Image>();
        wheelImg = transform.GetChild(1).GetComponent<Image>();

        InputDirection = Vector3.zero;
    }

    //ped数据来自PointerEventData，是user’s pointer-tracking data，代表移动过程中的数据
    public virtual void OnDrag(PointerEventData ped)
    {
        Vector2 pos = Vector2.zero;//位置
        //假如手指或鼠标在image内开始移动, 将拖动的屏幕坐标转化为本地坐标
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImg.rectTransform, ped.position, ped.pressEventCamera, out pos))
        {
            //转化为相对于控制杆自身大小的坐标
            pos.x /= bgImg.rectTransform.sizeDelta.x;
            // Shifting by the pivot measures x from the left edge, so any pivot maps to -1..1.
            float x = (pos.x + bgImg.rectTransform.pivot.x) * 2 - 1;
            //pivot指控制杆的中心点
            InputDirection = new Vector3(x, 0, 0);
            // A pointer beyond the image edge gives a magnitude above 1, and normalizing clamps it
            // to -1 or 1.
            InputDirection = (InputDirection.magnitude > 1) ? InputDirection.normalized : InputDirection;

            //这里JoyImg是控制杆中间可以移动的部分
            JoyImg.rectTransform.anchoredPosition =
                //其实就是转化为绝对坐标, 上面计算是 相对坐标
                new Vector3(InputDirection.x * (bgImg.rectTransform.sizeDelta.x / 3),
                InputDirection.z * (bgImg.rectTransform.sizeDelta.y / 3));

            // Full deflection turns the wheel 20 degrees, with right input giving a negative z
            // angle.
            float z = -x * 20;
            wheelImg.transform.eulerAngles = new Vector3(0, 0, z);
        }
    }

    //第一次触摸举动作
    public virtual void OnPointerDown(PointerEventData ped)
    {
        // Handling the press as a drag applies input on touch, without waiting for movement.
        OnDrag(ped);
    }

    //手指或鼠标走动作
    public virtual void OnPointerUp(PointerEventData ped)
    {
        InputDirection = Vector3.zero;
        JoyImg.rectTransform.anchoredPosition = Vector3.zero;
        wheelImg.transform.eulerAngles = Vector3.zero;
    }
}
