/*
 * Makes a UI item draggable. On begin it records where it was, moves under a floating parent and
 * stops blocking raycasts, so the target underneath can receive the drop. On end it goes back to
 * its start unless a drop handler has already moved it somewhere else.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InventoryDragHandler : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler {
		/// <summary>
		/// Shared by all handlers; holds the object being dragged, or null.
		/// </summary>
		public static GameObject itemBeingDragged;
		Vector3 startPosition;
		Transform startParent;
		CanvasGroup _canvasGroup;
		Transform _floatingParent;

		CanvasGroup canvasGroup {
				get {
						if (_canvasGroup == null) {
								_canvasGroup = GetComponent<CanvasGroup> ();
						}
						return _canvasGroup;
				}
		}

		/// <summary>
		/// Created on first use as a child of the item's great-grandparent, so the item must sit at
		/// least three levels deep.
		/// </summary>
		public Transform floatingParent{
				get {
						if (_floatingParent == null) {
								GameObject f = new GameObject ("floatingParent");
								f.transform.parent = transform.parent.parent.parent;
								_floatingParent = f.transform;
						}
						return _floatingParent;
				}

		}

		public void OnBeginDrag (PointerEventData eventData)
		{
				itemBeingDragged = gameObject;
				startPosition = transform.position;
				startParent = transform.parent;
				
				transform.SetParent (floatingParent);
				canvasGroup.blocksRaycasts = false;
					
		}

		public void OnDrag (PointerEventData eventData)
		{
				transform.position = new Vector3 (eventData.position.x,eventData.position.y);
						
		}

		public void OnEndDrag (PointerEventData eventData)
		{
				itemBeingDragged = null;
				canvasGroup.blocksRaycasts = true;
				// Still under the floating parent means no drop target took the item, so it snaps
				// back to its original parent and position.
				if (transform.parent == floatingParent) {
						transform.position = startPosition;
						transform.SetParent (startParent);
				}
		}
}
