/*
 * Drives the on-screen highlight of one tutorial step and holds the shared helpers the step
 * scripts call. While it exists, pop-ups below priority 10 are held back and the delivery and
 * new-parts checkers are turned off. SetTarget picks the control to highlight. Each Update then
 * projects that control's collider box onto this object's plane and hands the same bounds to the
 * touch overlay, the pointer and the rectangle marker. The static Enable and Disable helpers dim a
 * hierarchy and turn off its colliders so that only the chosen item can be touched.
 */
using System;
using UnityEngine;

public class Tutorial : MonoBehaviour 
{
	public Camera tutorialCamera;
	public TutorialUIControl tutorialUIControl;
	public TutorialPointer tutorialPointer;
	public RectangleMarker rectangleMarker;
	public Collider blocker;
	private Camera targetCamera;
	private GameObject targetCollider;
	private BoxCollider targetBoxCollider;

	/// <summary>
	/// The tutorial's own character pop-ups are shown with the same value 10, so this raises the
	/// minimum to that level for as long as the tutorial lives.
	/// </summary>
	void Awake()
	{
		TRN2PopUpManager.Instance.SetMinPriority( 10 );
		DeliveryManager deliveryManager = FindObjectOfType<DeliveryManager>();
		if( deliveryManager != null )
			deliveryManager.enabled = false;
		NewPartsChecker newPartsChecker = FindObjectOfType<NewPartsChecker>();
		if( newPartsChecker != null )
			newPartsChecker.enabled = false;
	}

	/// <summary>
	/// Undoes Awake. The pop-up manager is checked first because it may already be gone when the
	/// scene is torn down.
	/// </summary>
	void OnDestroy()
	{
		if( TRN2PopUpManager.Instantiated() )
			TRN2PopUpManager.Instance.SetMinPriority( 0 );
		DeliveryManager deliveryManager = FindObjectOfType<DeliveryManager>();
		if( deliveryManager != null )
			deliveryManager.enabled = true;
		NewPartsChecker newPartsChecker = FindObjectOfType<NewPartsChecker>();
		if( newPartsChecker != null )
			newPartsChecker.enabled = true;
	}

	/// <summary>
	/// A null control clears the highlight, and the camera and collider are then never read, so
	/// callers may pass nulls for all three. A non-null control needs a non-null camera and
	/// collider.
	/// </summary>
	public void SetTarget( Camera _targetCamera, UIControl _targetUIControl, GameObject _targetCollider )
	{
		if( _targetUIControl == null )
		{
			targetCollider = null;
			tutorialUIControl.SetUIControl( null, null );
			tutorialPointer.gameObject.SetActive( false );
		}
		else
		{
			// This tests the control's layer bit in the camera's mask. For example, layer 5 gives
			// 1 << 5 = 32, and a mask without bit 32 logs the warning but still sets the target.
			if( ( _targetCamera.cullingMask & ( 1 << _targetUIControl.gameObject.layer ) ) == 0 )
				Debug.LogWarning( "The camera assigned is not watching the UIcontrol" );
			targetCamera = _targetCamera;
			targetCollider = _targetCollider;
			targetBoxCollider = _targetCollider.GetComponent<BoxCollider>();
			tutorialUIControl.SetUIControl( _targetCamera, _targetUIControl );
			tutorialPointer.gameObject.SetActive( true );
		}
	}

	/// <summary>
	/// Runs every frame, so the highlight follows the target while it moves or while its camera
	/// zooms.
	/// </summary>
	void Update()
	{
		if( targetCollider != null )
		{
			// A BoxCollider gives exact local bounds from its center and size. Any other object
			// falls back to the bounds computed by TRN2Utils.
			Bounds localBounds = targetBoxCollider != null ? new Bounds( targetBoxCollider.center, targetBoxCollider.size ) : TRN2Utils.GetLocalBounds( targetCollider );
			Transform t = targetCollider.transform;
			// All eight corners are transformed because a rotated box can reach its screen extent
			// at any corner, not only at min and max.
			Vector3[] worldPoints = new Vector3[]
			{
				t.TransformPoint( new Vector3( localBounds.min.x, localBounds.min.y, localBounds.min.z ) ),
				t.TransformPoint( new Vector3( localBounds.min.x, localBounds.min.y, localBounds.max.z ) ),
				t.TransformPoint( new Vector3( localBounds.min.x, localBounds.max.y, localBounds.min.z ) ),
				t.TransformPoint( new Vector3( localBounds.min.x, localBounds.max.y, localBounds.max.z ) ),
				t.TransformPoint( new Vector3( localBounds.max.x, localBounds.min.y, localBounds.min.z ) ),
				t.TransformPoint( new Vector3( localBounds.max.x, localBounds.min.y, localBounds.max.z ) ),
				t.TransformPoint( new Vector3( localBounds.max.x, localBounds.max.y, localBounds.min.z ) ),
				t.TransformPoint( new Vector3( localBounds.max.x, localBounds.max.y, localBounds.max.z ) )
			};
			// Seeded with the largest and the most negative float, so the first projected corner
			// replaces both.
			Vector3 min = new Vector3( float.MaxValue, float.MaxValue, float.MaxValue );
			Vector3 max = new Vector3( float.MinValue, float.MinValue, float.MinValue );
			foreach( Vector3 point in worldPoints )
			{
				// Each corner, as the target's camera sees it, is mapped onto the plane through
				// this object that faces along its forward axis. The min and max of the results
				// form an axis-aligned box on that plane.
				Vector3 point2D = TRN2Utils.GetTargetOnPlaneFromCamera( targetCamera, tutorialCamera, new Plane( transform.forward, transform.position ), point );
				min.Set( Mathf.Min( min.x, point2D.x ), Mathf.Min( min.y, point2D.y ), Mathf.Min( min.z, point2D.z ) );
				max.Set( Mathf.Max( max.x, point2D.x ), Mathf.Max( max.y, point2D.y ), Mathf.Max( max.z, point2D.z ) );
			}
			localBounds.center = Vector3.zero;
			localBounds.SetMinMax( min, max );
			tutorialUIControl.SetBounds( localBounds );
			tutorialPointer.SetBounds( localBounds );
			rectangleMarker.SetBounds( localBounds );
		}
	}

	/// <summary>
	/// Alpha 1 also re-enables the colliders in the hierarchy, because ChangeButtonAlpha enables a
	/// collider only when the alpha is exactly 1.
	/// </summary>
	public static void Enable( Transform _t )
	{
		ChangeButtonAlpha( _t, 1f );
	}

	/// <summary>
	/// At 0.35 the whole hierarchy is dimmed and every collider in it is turned off, so nothing in
	/// it reacts to touches.
	/// </summary>
	public static void Disable( Transform _t )
	{
		ChangeButtonAlpha( _t, 0.35f );
	}

	/// <summary>
	/// Dims the whole bar and then restores one item. If the item lies under the bar, this order
	/// matters: reversed, the item would stay dimmed.
	/// </summary>
	public static void Disable( MenuBottomBar _menuBottomBar, GameObject _item )
	{
		Disable( _menuBottomBar.transform );
		Enable( _item.transform );
		// The bar's own collider is switched back on after the dimming, so the bar can still
		// receive the click that reaches the restored item.
		_menuBottomBar.GetComponent<Collider>().enabled = true;
	}

	/// <summary>
	/// Only the first matching component is recolored, checked in this order: exSprite,
	/// EasyFontTextMesh, exSpriteBorder, then a renderer whose shader name has the matched prefix.
	/// RGB is kept and only alpha changes.
	/// </summary>
	static void ChangeButtonAlpha( Transform _transform, float _alpha )
	{
		exSprite sprite = _transform.GetComponent<exSprite>();
		if( sprite != null )
			sprite.color = new Color( sprite.color.r, sprite.color.g, sprite.color.b, _alpha );
		else
		{
			EasyFontTextMesh easyFontTextMesh = _transform.GetComponent<EasyFontTextMesh>();
			if( easyFontTextMesh != null )
			{
				easyFontTextMesh.FontColorTop = new Color( easyFontTextMesh.FontColorTop.r, easyFontTextMesh.FontColorTop.g, easyFontTextMesh.FontColorTop.b, _alpha );
				easyFontTextMesh.FontColorBottom = new Color( easyFontTextMesh.FontColorBottom.r, easyFontTextMesh.FontColorBottom.g, easyFontTextMesh.FontColorBottom.b, _alpha );
				easyFontTextMesh.OutlineColor = new Color( easyFontTextMesh.OutlineColor.r, easyFontTextMesh.OutlineColor.g, easyFontTextMesh.OutlineColor.b, (int) _alpha );
			}
			else
			{
				exSpriteBorder spriteBorder = _transform.GetComponent<exSpriteBorder>();
				if( spriteBorder != null )
					spriteBorder.color = new Color( spriteBorder.color.r, spriteBorder.color.g, spriteBorder.color.b, _alpha );
				else if( _transform.GetComponent<Renderer>() != null && _transform.GetComponent<Renderer>().sharedMaterial.shader.name.StartsWith( "Bravo/MatCap/MatCap Diffuse" ) )
				{
					Color col = _transform.GetComponent<Renderer>().material.GetColor( "_Color" );
					_transform.GetComponent<Renderer>().sharedMaterial.SetColor( "_Color", new Color( col.r, col.g, col.b, _alpha ) );
				}
			}
		}
		// The collider is touchable only when the alpha is exactly 1f, so any other value leaves
		// it disabled.
		if( _transform.GetComponent<Collider>() != null )
			_transform.GetComponent<Collider>().enabled = _alpha == 1f;
		// Recurses through every descendant, so one call dims or restores a whole subtree.
		foreach( Transform child in _transform )
			ChangeButtonAlpha( child, _alpha );
	}

	public void ShowCharacterPopUp( CharacterPopUp.Character _character, string _text, TRN2PopUp.OnPopUpDismissed _onPopUpDismissed )
	{
		// Clears the highlight so no pointer or marker stays on screen behind the pop-up.
		SetTarget( null, null, null );
		CharacterPopUp.ShowCharacterTutorialPopUp( _character, _text, _onPopUpDismissed, 10 );
	}

	/// <summary>
	/// Parents the menu camera controller 300 units along the parent's forward axis, facing the
	/// parent's direction, and moves it onto the named layer.
	/// </summary>
	public void SetMenuCamera( MenuCameraController menuCameraController, Transform _parent, string _layer )
	{
		menuCameraController.transform.parent = _parent;
		menuCameraController.transform.localRotation = Quaternion.identity;
		menuCameraController.transform.localPosition = Vector3.forward * 300f;
		menuCameraController.gameObject.layer = LayerMask.NameToLayer( _layer );
	}

	/// <summary>
	/// Puts a new pivot between _t and its parent, with the same world position, rotation and
	/// scale, so _t can be moved or rotated through the pivot.
	/// </summary>
	public static Transform CreateDummy( Transform _t )
	{
		Transform pivot = new GameObject( _t.name + "_pivot" ).transform;
		pivot.position = _t.position;
		pivot.rotation = _t.rotation;
		pivot.localScale = _t.localScale;
		// Assigning Transform.parent keeps world placement, so neither the pivot nor _t visibly
		// moves when it is reparented.
		pivot.parent = _t.parent;
		_t.parent = pivot;
		return pivot;
	}
}
