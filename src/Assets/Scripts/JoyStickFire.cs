using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class JoyStickFire : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    //UI Elements
    private Image bgImg;
    private Image joyStick;
    private Vector3 inputVector;
    // Use this for initialization
    void Start() {
        //UI elements declaration
        bgImg = GetComponent<Image>();
        joyStick = transform.GetChild(0).GetComponent<Image>();
	    }
    //For Mouse Drag Event for PC and Laptop
    public virtual void OnDrag(PointerEventData ped)
    {
        Vector2 pos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImg.rectTransform, ped.position, ped.pressEventCamera, out pos))
        {
            // With a centred pivot, a 200-wide background and pos.x of 50 give 0.25, then 0.5
            // after doubling.
            pos.x = (pos.x / bgImg.rectTransform.sizeDelta.x);
            

            inputVector = new Vector3(pos.x * 2, 0, 0);
            // Only x is set, so this clamps it to -1..1.
            inputVector = (inputVector.magnitude > 1.0f) ? inputVector.normalized : inputVector;

            //Move Joystick Image
            joyStick.rectTransform.anchoredPosition = 
new Vector3(inputVector.x * (bgImg.rectTransform.sizeDelta.x / 3), inputVector.z * (bgImg.rectTransform.sizeDelta.y / 3));
           
        }
    }
    

    public virtual void OnPointerDown(PointerEventData ped)
    {
        OnDrag(ped);
    }


    //For Mouse Pointer Up Event for PC and Laptop
    public virtual void OnPointerUp(PointerEventData ped)
    {
        inputVector = Vector3.zero;
        joyStick.rectTransform.anchoredPosition = Vector3.zero;

    }

    //Used in Player Script
    public float  Horizontal()
    {

        // Stick input overrides the keyboard axis. Releasing resets it to zero, which hands
        // control back to Input.GetAxis.
        if (inputVector.x != 0)
            return inputVector.x;
        else
            return Input.GetAxis("Horizontal");
    }
}
