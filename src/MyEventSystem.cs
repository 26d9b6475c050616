/*
 * Relays Unity pointer and drag events on a UI object to delegate fields that other scripts
 * assign, skipping any left unassigned. Pointer-down passes the slot, task, skill or box number
 * stored on the component. The other events pass the object itself, or the event data along with
 * it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class MyEventSystem : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IEndDragHandler, IBeginDragHandler, IPointerClickHandler {
    //回调
    //SellevelBtn专属回调
    public myEvent_1 pointDown;
    public myEvent_1 SelLevel;
    //RecoverBtn专属回调
    public myEvent_2 pointUp;
    public myEvent_2 CloseRay;
    public myEvent_2 ClickRole;
    //OneWpn专属回调
    public GameObject Obj;
    public myEvent_3 ClickObj;
    public myEvent_3 ClickSkill;
    /// <summary>
    /// Set by whoever wires this object and default to 0; pointer-down forwards them unchanged.
    /// </summary>
    public int SoltNumber = 0;
    public int TaskNumber = 0;
    public int SkillNumber = 0;
    public int BoxNumber = 0;
    public myEvent_4 DragPackObj;
    public myEvent_4 DragEndPackObj;
    public myEvent_4 DragBeginPackObj;

    public myEvent_5 OnClkTaskAward;
    public myEvent_6 ClickBox;
    //方法
    public delegate void myEvent_1();

    public delegate void myEvent_2(GameObject obj);

    public delegate void myEvent_3(int slotNumber);

    public delegate void myEvent_4(PointerEventData eventData, GameObject go);

    public delegate void myEvent_5(int TaskNumber);

    public delegate void myEvent_6(GameObject obj,int BoxNumber);
    void Start () {
		
	}
	
	void Update () {

    }

    //单击
    public void OnPointerDown(PointerEventData eventData)
    {
        // One press fires every assigned delegate, in this fixed order: pointDown, ClickObj,
        // OnClkTaskAward, ClickSkill, ClickBox, ClickRole.
        if (pointDown != null)
        {
            pointDown();
        }
        if (ClickObj != null)
        {
            ClickObj(SoltNumber);
        }
        if (OnClkTaskAward!=null)
        {
            OnClkTaskAward(TaskNumber);
        }
        if (ClickSkill!=null)
        {
            ClickSkill(SkillNumber);
        }
        if (ClickBox!=null)
        {
            ClickBox(gameObject,BoxNumber);
        }
        if (ClickRole != null)
        {
            ClickRole(this.gameObject);
        }
    }

    /// <summary>
    /// Release fires pointUp and then CloseRay, each with this object.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {

        if (pointUp != null)
        {
            pointUp(this.gameObject);
        }
        if (CloseRay!=null)
        {
            CloseRay(this.gameObject);
        }

    }

    public void OnDrag(PointerEventData eventData)
    {
        if (DragPackObj!=null)
        {
            DragPackObj(eventData,this.gameObject);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (DragEndPackObj != null)
        {
            DragEndPackObj(eventData,this.gameObject);
        }
    }

    /// <summary>
    /// Unity raises begin-drag once, drag on each move and end-drag once per gesture; each handler
    /// only forwards the event data and this object.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (DragBeginPackObj != null)
        {
            DragBeginPackObj(eventData,this.gameObject);
        }
    }

    /// <summary>
    /// Unity raises a click only when the pointer is released over the object it was pressed on, so
    /// SelLevel follows some pointer-ups but not all.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (SelLevel != null)
        {
            SelLevel();
        }
    }

}
