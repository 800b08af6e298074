/*
 * Forwards pointer press and release on this object to its Animator as Hold and Release triggers,
 * so the button animates while held down.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonAnimationManager : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private Animator anim;

    private void Awake()
    {
        anim = GetComponent<Animator>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        anim.SetTrigger("Hold");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        anim.SetTrigger("Release");
    }
}
