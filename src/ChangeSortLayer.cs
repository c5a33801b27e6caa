/*
 * Editor context-menu helper that copies layerName and order onto this object's Renderer sorting
 * layer and sorting order.
 */
using UnityEngine;

public class ChangeSortLayer : MonoBehaviour {

	public string layerName;
	public int order;

	[ContextMenu("set renderer")]
	private void setrenderer() {
		Renderer r = GetComponent<Renderer>();
		r.sortingLayerName = layerName;
		r.sortingOrder = order;
	}
}
