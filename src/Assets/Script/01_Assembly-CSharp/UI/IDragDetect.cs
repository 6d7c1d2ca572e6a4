/*
 * Records whether a drag happened on this UI object. OnDrag sets _isDrag, and releasing the
 * pointer clears it 0.8 seconds later, so other code can still see the drag just after release.
 */
using UnityEngine;
using UnityEngine.EventSystems;


    public class IDragDetect : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
    {
        public bool _isDrag;

        public void OnPointerDown( PointerEventData eventData )
        {
            Debug.Log( "OnPointerDown was called for object " + gameObject.name );
        }

        public void OnPointerUp( PointerEventData eventData )
        {
            Debug.Log( "OnPointerUp was called for object " + gameObject.name );
            // Invoke finds RestDrag by name, so renaming that method silently stops the reset.
            Invoke( "RestDrag", 0.8f );
        }

        public void RestDrag()
        {
            _isDrag = false;
        }

        public void OnDrag( PointerEventData eventData )
        {
            Debug.Log( "Dragging " + gameObject.name );
            _isDrag = true;
        }
    }
