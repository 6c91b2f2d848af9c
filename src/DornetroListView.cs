/*
 * Builds a clipped, vertically scrolling list in an NGUI panel that reuses a fixed set of row
 * objects rather than one object per data item. The constructor creates the panel, the row objects
 * and a hidden click guard, then renders once. The caller passes the pointer position to Update
 * each frame, and Update turns presses, drags, the scroll wheel and a decaying fling into a
 * clamped scrollPos. ForceUpdate then moves the rows and, when the first visible data index
 * changes, hands each row its item through columnRenderer. UpdateDataSource and SetHeaderView
 * change the content and re-run that layout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Dornetro list view.
/// </summary>
public class DornetroListView {
	GameObject placeHolder;
	public GameObject gameObject;
	string objectName;
	UIPanel uiPanel;
	int layer;
	List<GameObject> viewColumnObjects;
	Rect rect;
	float columnHeight;
	/// <summary>
	/// Called with an item, or with null for rows past the end of datas, plus the absolute data
	/// index and the row object to fill; it must accept null because ForceUpdate passes null for
	/// unused rows.
	/// </summary>
	public System.Action<DornetroListView.IDataSource, int, GameObject> columnRenderer;

	public List<DornetroListView.IDataSource> datas;

	/// <summary>
	/// Local y of the top row's centre when not scrolled: half the panel height minus half a row,
	/// which puts the first row's top edge on the panel's top edge.
	/// </summary>
	float baseY;
	GameObject clickGuardObject;

	///<summary>
	///Scroll velocity.
	///</summary>
	float momentum_y;
	
	private const bool momentumScrollEnabled = true;
	/// <summary>
	/// Number of per-frame drag deltas averaged into the fling speed on release; the history queue
	/// is always kept at exactly this length.
	/// </summary>
	private const int momentumAverageNums = 5;
	Queue<float> momentum_y_velocityHistories = new Queue<float>();
	/// <summary>
	/// Multiplied into momentum_y each frame; with the 0.8 cut-off in Update, a fling of 1.0 adds
	/// 0.95, 0.90, 0.86 and 0.81 over four frames, then falls below 0.8 and is zeroed.
	/// </summary>
	float momentum_y_damping = 0.95f;
	
	/// <summary>
	/// The scroll position.
	/// </summary>
	float scrollPos;
	
	/// <summary>
	/// The scroll bottom.
	/// </summary>
	float scrollBottom = -1f;
	
	/// <summary>
	/// The is dragging.
	/// </summary>
	public bool isDragging;
	
	/// <summary>
	/// The latest mouse position.
	/// </summary>
	Vector2 latestMousePos;
	
	/// <summary>
	/// The scrollable.
	/// </summary>
	bool scrollable = true;
	
	/// <summary>
	/// The latest index of the column.
	/// </summary>
	int latestColumnIndex = -1;
	
	/// <summary>
	/// The height of the header.
	/// </summary>
	float headerHeight;
	
	/// <summary>
	/// The header view object.
	/// </summary>
	GameObject headerViewObject;
	
	/// <summary>
	/// The list never reads members of items; it only passes them on to columnRenderer.
	/// </summary>
	public interface IDataSource {}
	 
	/// <summary>
	/// Initializes a new instance of the <see cref="DornetroListView"/> class.
	/// </summary>
	/// <param name="placeHolder">Place holder.</param>
	/// <param name="objectName">Object name.</param>
	/// <param name="rect">Rect.</param>
	/// <param name="columnHeight">Column height.</param>
	/// <param name="columnRenderer">Column renderer.</param>
	/// <param name="datas">Datas.</param>
	/// <param name="layer">Layer.</param>
	public DornetroListView( 
		GameObject placeHolder,
		string objectName,
		Rect rect,
		float columnHeight,
		System.Action<DornetroListView.IDataSource, int, GameObject> columnRenderer,
		List<DornetroListView.IDataSource> datas,
		int layer = 0
	) {
		this.placeHolder = placeHolder;
		// The stored rect is shifted by half its size, so the centre-based rect passed in becomes
		// corner-based; Update tests pointer positions against this stored rect, while the panel
		// is placed at the unshifted x and y below.
		this.rect = new Rect(
			rect.x - rect.width/2,
			rect.y - rect.height/2,
			rect.width,
			rect.height
		);
		this.objectName = objectName;
		this.columnHeight = columnHeight;
		this.columnRenderer = columnRenderer;
		this.datas = datas;
		this.layer = layer;
		
		gameObject = new GameObject(objectName);
		gameObject.layer = layer;
		gameObject.transform.parent = placeHolder.transform;
		gameObject.transform.localScale = Vector3.one;
		gameObject.AddComponent<UIPanel>();
		
		gameObject.transform.localPosition = new Vector3(
			rect.x ,
			rect.y  
		);
		
		this.uiPanel = gameObject.GetComponent<UIPanel>();
		uiPanel.depth = 1;
		uiPanel.clipping = UIDrawCall.Clipping.SoftClip;
		
		// create view column objects.
		viewColumnObjects = new List<GameObject>();
		// One more row than fits in the height, because a scrolled view shows partial rows at both
		// top and bottom; for height 500 and rows of 120, ceil(4.17) + 1 gives 6 row objects.
		var viewColumnCount = (int)System.Math.Ceiling(rect.height / columnHeight) +1 ;

		baseY = rect.height / 2 - columnHeight /2;

		for( var index=0; index < viewColumnCount;++index ) {
			var gameObj = new GameObject( objectName + "_" + index );
			gameObj.layer = layer;
			gameObj.transform.parent = gameObject.transform;
			gameObj.transform.localScale = Vector3.one;
			// Rows are stacked downward from baseY, one row height apart; ForceUpdate overwrites
			// these positions on every layout.
			gameObj.transform.localPosition = new Vector3(
				0, baseY - columnHeight * index, 0
			);
			viewColumnObjects.Add( gameObj );
		}
		
		// calc scroll bottom position
		UpdateScrollBottom();


		// Fills the velocity history before Update first runs, because Update dequeues one entry
		// on each dragging frame.
		ClearMomentumBuffer();
		
		// background transparent click guard.
		clickGuardObject = new GameObject (objectName + "clickGuard");
		clickGuardObject.layer = layer;
		clickGuardObject.transform.parent = placeHolder.transform;
		clickGuardObject.transform.localScale = Vector3.one;
		clickGuardObject.AddComponent<UIPanel>();
		
		var clickGuardObject_Panel = clickGuardObject.GetComponent<UIPanel>();
		clickGuardObject_Panel.depth = 500;
		
		var clickGuardObjectSpr = new GameObject (objectName + "clickGuardSpr");
		clickGuardObjectSpr.layer = layer;
		clickGuardObjectSpr.transform.parent = clickGuardObject.transform;
		clickGuardObjectSpr.transform.localScale = Vector3.one;
		clickGuardObjectSpr.AddComponent<UISprite>();
		
		var clickGuardObjectUISprite = clickGuardObjectSpr.GetComponent<UISprite>();
		clickGuardObjectUISprite.depth = 500;
		clickGuardObjectUISprite.SetRect (0f, 0f, 720f, 1120f);
		NGUITools.AddWidgetCollider(clickGuardObjectSpr);
		
		var clickGuardObjectUISprite_boxCollider = clickGuardObjectSpr.GetComponent<BoxCollider>();
		clickGuardObjectUISprite_boxCollider.center = Vector3.zero;
		clickGuardObjectUISprite_boxCollider.size = new Vector2(720f, 1120f);
		
		clickGuardObjectSpr.transform.localPosition = new Vector3(0, 0, 0);
		// Starts hidden; Update sets it from momentum_y every frame.
		clickGuardObject.SetActive(false);		
		// latestColumnIndex starts at -1, so this first call always sees a changed index and fills
		// every row.
		ForceUpdate();
	}
	
	/// <summary>
	/// Helpers the factory20140911.
	/// </summary>
	/// <param name="placeHolder">Place holder.</param>
	/// <param name="rect">Rect.</param>
	/// <param name="columnHeight">Column height.</param>
	/// <param name="datas">Datas.</param>
	/// <param name="columnRenderer">Column renderer.</param>
	/// <param name="layer">Layer.</param>
	public static DornetroListView HelperFactory20140911( 
		GameObject placeHolder,
		Rect rect,
		float columnHeight,
		List<DornetroListView.IDataSource> datas,
		System.Action<DornetroListView.IDataSource, int, GameObject> columnRenderer,
		int layer = 0 
	) {

		// The placeholder must have a direct child named _columnTemplate; it is hidden and used
		// only as the source each row clones.
		var listViewContent = placeHolder.transform.Find("_columnTemplate").gameObject;
		listViewContent.SetActive(false);

		return new DornetroListView(
			placeHolder,
			"listView",
			rect,
			columnHeight,
			(IDataSource _data,int index, GameObject gameObject) => {
				// On a row's first render a clone of the template is made and named content; later
				// renders find it by that name, so each row object holds exactly one clone however
				// often it is re-rendered.
				var contentName = "content";
				GameObject contentObject;
				if( gameObject.transform.Find(contentName) == null ) {
					contentObject =
						(GameObject) UnityEngine.Object.Instantiate( listViewContent );

					contentObject.name = contentName;
					contentObject.transform.parent = gameObject.transform;
					contentObject.transform.localScale = UnityEngine.Vector3.one;
					contentObject.transform.localPosition = UnityEngine.Vector3.one;
				}
				else {
					contentObject =
						gameObject.transform.Find(contentName).gameObject;
				}


				// Rows past the end of the data hide their clone and return, so the caller's
				// renderer only ever receives real items.
				if( _data == null ) {
					contentObject.SetActive( false );
					return;
				}

				contentObject.SetActive( true );
				// The caller's renderer receives the clone, not the bare row object.
				columnRenderer (_data, index, contentObject);

			},
			datas,
			layer
		);
	}

	/// <summary>
	/// Updates the scroll bottom.
	/// </summary>
	public void UpdateScrollBottom() {
		// Maximum scroll offset is total content height minus visible height: 10 rows of 120 in a
		// 500-high view give 700, while 3 rows give -140, which is clamped to 0 with scrolling
		// turned off so Update returns at once.
		scrollBottom =
			datas.Count * columnHeight - rect.height;
		
		if( scrollBottom < 0 ) {
			scrollBottom = 0;
			scrollable = false;
		}
		else {
			scrollable = true;
		}
	}
	
	/// <summary>
	/// Updates the data source.
	/// </summary>
	/// <param name="datas">Datas.</param>
	public void UpdateDataSource( List<DornetroListView.IDataSource> datas ) {
		this.datas = datas;
		UpdateScrollBottom();
		// A shorter list can leave scrollPos past the new end, so it is pulled back to the same
		// limit Update uses; the forced render refreshes the rows even when the first index is
		// unchanged, since the items behind it may differ.
		if( scrollPos > scrollBottom + headerHeight ) { scrollPos = scrollBottom + headerHeight; }
		ForceUpdate(true);
	}

	/// <summary>
	/// Clears the momentum buffer.
	/// </summary>
	private void ClearMomentumBuffer() {
		// Resets the queue to exactly momentumAverageNums zeros, so a release right after a press
		// averages in zeros instead of earlier drag speeds.
		momentum_y_velocityHistories.Clear();
		for( var i = 0; i < momentumAverageNums; ++i ) {
			momentum_y_velocityHistories.Enqueue( 0f );
		}
	}
	
	/// <summary>
	/// Update the specified mousePos.
	/// </summary>
	/// <param name="mousePos">Mouse position.</param>
	public void Update( Vector3 mousePos ) {
		Update(new Vector2(mousePos.x, mousePos.y));
	}
	
	/// <summary>
	/// Update the specified mousePos.
	/// </summary>
	/// <param name="mousePos">Mouse position.</param>
	public void Update( Vector2 mousePos ) {
	
		// A list whose rows fit in the view ignores all input, the wheel included; headerHeight
		// plays no part in this test.
		if( !scrollable ) return;
		
		var beforeScrollPos = 0f;
		
		// slide timing click interupt guard object.
		clickGuardObject.SetActive(momentum_y != 0);
		
		// Any press stops a running fling and clears the history, even outside the rect, and it
		// resets latestMousePos so the first drag delta is 0; only a press inside the rect starts
		// a drag.
		if ( Input.GetMouseButtonDown(0) ) {

			if( rect.Contains( mousePos ) ) {
				isDragging = true;
			}
			latestMousePos = mousePos;
			
			ClearMomentumBuffer();
			
			if( momentum_y != 0 ) {
				momentum_y = 0;
			}
		}

		// mouse scroll!
		if( rect.Contains( mousePos ) ) {
			// Wheel input counts only while the pointer is inside the rect.
			beforeScrollPos += Input.GetAxis("Mouse ScrollWheel") * 30;
		}
		
		if( isDragging ) {
			// This is an assignment, so while dragging the wheel contribution is dropped and the
			// frame's delta is the pointer's y movement since the last frame; each delta replaces
			// the oldest entry, keeping the last five.
			beforeScrollPos = mousePos.y - latestMousePos.y;
			latestMousePos = mousePos;

			momentum_y_velocityHistories.Dequeue();
			momentum_y_velocityHistories.Enqueue(beforeScrollPos);
		}
		
		if( isDragging && Input.GetMouseButtonUp(0) ) {
			
			isDragging = false;
			
			momentum_y = 0f;
			// The fling speed is the mean of the last five deltas, for example 10, 12, 8, 0 and 0
			// give 6; leftover zeros from ClearMomentumBuffer lower the mean for drags shorter
			// than five frames.
			foreach( var velocity in momentum_y_velocityHistories ) {
				momentum_y += velocity;
			}
			momentum_y /= momentumAverageNums;
		}
		
		// Damping also runs on the release frame, so that frame moves by its own drag delta plus
		// 0.95 times the new fling speed.
		if( momentum_y != 0 ) {
			momentum_y *= momentum_y_damping;
			
			if( System.Math.Abs(momentum_y) < 0.8f ) {
				momentum_y = 0;
			}
			beforeScrollPos += momentum_y;
			
		}

		// scroll positoin calc.
		if( beforeScrollPos == 0 ) return;
		scrollPos += beforeScrollPos;
		
		// Keeps scrollPos between 0 and the bottom plus the header, so a header adds exactly its
		// height to the scroll travel.
		if( scrollPos < 0 ) { scrollPos = 0; }
		if( scrollPos > scrollBottom + headerHeight ) { scrollPos = scrollBottom + headerHeight; }

		ForceUpdate();
		
	}
	
	/// <summary>
	/// Forces update.
	/// </summary>
	public void ForceUpdate( bool forceWithColumn = false ) {

		// calc header view.
		var isHeaderDraw = false;
		var headerPosY = 0f;
		if( headerViewObject != null ) {
			
			// The header's top sits at the panel top and moves up by scrollPos; it counts as
			// showing until scrollPos reaches headerHeight.
			headerPosY = rect.height/2 - headerHeight/2;
			
			isHeaderDraw = scrollPos < headerHeight;
			
			headerViewObject.transform.localPosition = new Vector3(0, headerPosY + scrollPos, 0 );
		}
		
		// calc list view columns.
		for( var index=0; index < viewColumnObjects.Count;++index ) {
			var viewColumnObject = viewColumnObjects[index];
			
			if( !isHeaderDraw ) {
				// Once the header is gone, rows move only within one row height by the remainder
				// of the offset past the header; scrollPos 250, header 0 and rows of 120 give 10,
				// so every row sits 10 above its base slot while the data index does the rest.
				viewColumnObject.transform.localPosition = new Vector3(0, baseY - columnHeight * index + ((scrollPos - headerHeight) % columnHeight), 0 );
			}
			else {
				// While the header shows, rows start below it and move by the full scrollPos, and
				// the data index stays at 0.
				viewColumnObject.transform.localPosition = new Vector3(0, baseY - headerHeight - columnHeight * index  + scrollPos, 0 );
				
			}
		}
		
		// column index culc.
		var columnIndex = (int)((scrollPos - headerHeight) / columnHeight);
		if( isHeaderDraw ) {
			columnIndex = 0;
		}
		
		// Content is re-rendered only when that index changes or the caller forces it; movement
		// within one row only repositions objects.
		if( forceWithColumn || latestColumnIndex != columnIndex ) {
			
			var i=-1;
			foreach( var gameObject in viewColumnObjects ) {
				
				++i;
				// Row objects beyond the last item receive null along with the index they would
				// have shown.
				if(i+columnIndex >= datas.Count) {
					columnRenderer(null, i+columnIndex, gameObject);
				}
				else {
					columnRenderer(datas[i+columnIndex], i+columnIndex, gameObject);
				}
			}
			latestColumnIndex = columnIndex;
		}
	}
	
	/// <summary>
	/// Sets the header view.
	/// </summary>
	/// <param name="headerViewObject">Header view object.</param>
	/// <param name="headerHeight">Header height.</param>
	public void SetHeaderView(
		GameObject headerViewObject,
		float headerHeight
	) {
		// The height feeds both the scroll clamp and the layout; ForceUpdate below places the
		// newly parented header.
		this.headerHeight = headerHeight;
		this.headerViewObject = headerViewObject;
		headerViewObject.layer = layer;
		headerViewObject.transform.parent = gameObject.transform;
		headerViewObject.transform.localScale = Vector3.one;
		ForceUpdate();

	}
	
	/// <summary>
	/// Sets the background sprite.
	/// </summary>
	/// <param name="atlas">Atlas.</param>
	/// <param name="spriteName">Sprite name.</param>
	public void SetBackgroundSprite( UIAtlas atlas, string spriteName ) {
		
		// Each call adds a new background object sized to the view rect.
		var backgroundObject = new GameObject(
			objectName + "_background"
		);
		backgroundObject.transform.parent = gameObject.transform;
		backgroundObject.transform.localScale = Vector3.one;
		backgroundObject.transform.localPosition = Vector3.one;
		backgroundObject.AddComponent<UISprite>();
		
		var uiSprite = backgroundObject.GetComponent<UISprite>();
		uiSprite.atlas = atlas;
		uiSprite.spriteName = spriteName;
		uiSprite.width = (int)rect.width;
		uiSprite.height = (int)rect.height;
	}
	
	/// <summary>
	/// Hide this instance.
	/// </summary>
	public void Hide() {
		// Hides the whole placeholder, which also hides the click guard and the row template
		// parented to it.
		placeHolder.SetActive( false );
	}
	
	/// <summary>
	/// Show this instance.
	/// </summary>
	public void Show() {
		placeHolder.SetActive( true );
	}
}
