/*
 * Defers mesh updates on an abstract Unity component while the mesh is locked. Each public Update
 * method either calls the subclass's matching _impl method at once or, when locked, only sets a
 * dirty flag. UnlockMesh clears the lock, replays the pending updates, resets every flag and then
 * calls _implUnlockMesh.
 */
using UnityEngine;

public abstract class GalvelioMeshCare : MonoBehaviour {
	protected bool _isColorDirty = false;
	protected bool _isCoordDirty = false;
	protected bool _isAnchorDiry = false;
	protected bool _isVerticesDirty = false;

	/// <summary>
	/// While true, the Update methods only record dirty flags and do no rebuild work.
	/// </summary>
	protected bool _isMeshLocked = false; // sometime we don't allow mesh update

	public abstract void _implUpdateColors();
	public abstract void _implUpdateVertices();
	public abstract void _implUpdateCoords();
	public abstract void _implUpdateAnchor();


	public abstract void _implLockMesh();
	public abstract void _implUnlockMesh();

	public abstract bool NeedRecreation();
	public abstract void Initialize();
	public abstract void Free();
	public abstract bool Visible{get;set;}

	public virtual void UpdateColors ( ) {
		if(!_isMeshLocked){
			_implUpdateColors();
		}
		else{
			_isColorDirty = true;
		}
	}
	public virtual void UpdateVertices ( ) {
		if(!_isMeshLocked){
			_implUpdateVertices();
		}
		else{
			_isVerticesDirty = true;
		}
	}

	public virtual void UpdateCoords ( ) {
		if(!_isMeshLocked){
			_implUpdateCoords();
		}
		else{
			_isCoordDirty = true;
		}
	}
	public virtual void UpdateAnchor ( ) {
		if(!_isMeshLocked){
			_implUpdateAnchor();
		}
		else{
			_isAnchorDiry = true;
		}
	}
	public abstract void SetCoords ( int index, Rect texture_rect, float rotation);

	public abstract void SetVertexColors(Color [] colors);

	public abstract Bounds2D MeshLocalBounds{get;} // center relative.
	public abstract Vector2 MeshScale{get;set;}
	public abstract int VertexCount{get;}

	public abstract Vector2 Offset{get;set;}
	public abstract AnchorPoint Anchor{get;set;}

	
	public virtual void LockMesh() {
		// The flag is set before the subclass hook runs, so the hook already sees the locked
		// state.
		_isMeshLocked = true;
		_implLockMesh();
	}

	public virtual void UnlockMesh() {
		// The lock is cleared first so that the replayed Update calls below reach the _impl
		// methods instead of setting dirty flags again.
		_isMeshLocked = false;
		// Pending vertex changes are replayed through UpdateAnchor; UpdateVertices is not called
		// here.
		if(_isAnchorDiry || _isVerticesDirty)UpdateAnchor();
		if(_isColorDirty)UpdateColors();
		if(_isCoordDirty)UpdateCoords();
		_isAnchorDiry = _isColorDirty = _isVerticesDirty = _isCoordDirty = false;
		_implUnlockMesh();
	}

	// soft call will not mark mesh changes..
	public abstract void SetUVCoordsSoft ( int index, Rect texture_rect, float rotation);
	public abstract void SetVertexColorSoft(Color [] colors);

	public abstract void SetAlpha(float alpha);

	public float GetAlpha(){
		// The alpha comes from whatever SolidColor the subclass reports.
		return this.SolidColor.a;
	}

	public abstract Color SolidColor{get;set;}


	/// <summary>
	/// Draws a white sphere of radius 10 at each vertex shifted by pos, using Unity's Gizmos.
	/// </summary>
	public static void RenderMeshVertices(Vector3[] vertices, Vector3 pos){
		Gizmos.color = Color.white;
		for(int a=0;a<vertices.Length; ++a){
			Gizmos.DrawSphere(vertices[a]+pos, 10f);
		}
	}

}
