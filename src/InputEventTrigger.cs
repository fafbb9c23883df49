/*
 * Turns touch input into button events on scene objects. InputUpdate runs after Init and first
 * checks whether the first touch lands on a UI-layer collider; if it does, it stops there.
 * Otherwise every touch is hit-tested against the background and, while the upper camera is
 * active, against the upper screen, using 2D colliders or a 3D raycast. The touch phase picks
 * ButtonDown, ButtonMove, ButtonUp or ButtonStay on the hit object's IObjEvent, and a miss ends
 * any drag. Static getters expose the last world tap points.
 */
using UnityEngine;
using System.Collections;

// 入力イベント取得クラス
public class InputEventTrigger : MonoBehaviour
{
	#region enum
	public enum TapEffectActive{
		OFF,	// オフ
		ON	,	// オン
	}
	public enum TapEffectTiming{
		Down	,	// ボタンダウン時
		Release	,	// ボタン離した時
	}
	#endregion

	#region inspector
	[SerializeField] private LayerMask bgobjlayers;// 背景で使用するレイァーマスクを規定
	[SerializeField] private LayerMask upobjlayers;//　上画面で使用するレイァーマスクを規定
	[SerializeField] private TapEffectActive tapeffectactive;	// タップエフェクトの有無
	[SerializeField] private TapEffectTiming tapeffecttiming;	// タップエフェクトの発動タイミング
	[SerializeField] private GameObject tapprefab;	// タップ時に出すビジュアル用のプレハブ
	#endregion

	private static Vector3 bgtappoint;
	private static Vector3 uptappoint;
	private static Vector3 uitappoint;

	public static Vector3 BgTapPoint {
		get {
			return bgtappoint;
		}
	}
	public static Vector3 UpTapPoint {
		get {
			return uptappoint;
		}
	}
	public static Vector3 UITapPoint {
		get {
			return uitappoint;
		}
	}

	private BaseGameManager manager;

	/// <summary>
	/// The object being dragged over; when the drag reaches a different object, the old one gets
	/// ButtonMoved first.
	/// </summary>
	private EscapeSystem.IObjEvent pre_dragevent;
	private bool istapdown;	// 1タップしか検知できないようにするための制限用
	private bool istapup;	// 1タップしか検知できないようにするための制限用

	private BgCamera bgcamera;
	private UpCamera upcamera;
	private Camera ui_camera;

	private bool isdrag;

	/// <summary>
	/// The object last pressed; ButtonStay notifies it while no drag is running. It is cleared on
	/// release or when a drag ends.
	/// </summary>
	private EscapeSystem.IObjEvent pre_downevent;

	/// <summary>
	/// Must run before InputUpdate, because every hit test uses the cameras and manager cached
	/// here. With tap effects on, it makes sure an ObjectPool component exists before the pool
	/// check.
	/// </summary>
	public void Init(BaseGameManager _manager){
		manager = _manager;
		istapdown = false;
		istapup = false;

		bgcamera = manager.GetCameraCon.GetBgCamera;
		upcamera = manager.GetCameraCon.GetUpCamera;
		ui_camera = manager.GetUIManager.GetUICamera.cachedCamera;
		// タップエフェクトの初期化
		if (tapeffectactive == TapEffectActive.ON) {
			if (gameObject.GetComponent<ObjectPool> () == null) {
				gameObject.AddComponent<ObjectPool> ();
			}
			ObjectPool.PoolCheck ();
		}
	}

	public void InputUpdate ()
	{
		UpdateButton();
	}

	// ボタンが押された時の処理
	public void TapEffect(TapEffectTiming timing,Vector3 tappoint){
		// タップエフェクトのアクティブ検知
		if (tapeffectactive != TapEffectActive.ON) {
			return;
		}
		// タップタイミングの検証
		if (tapeffecttiming != timing) {
			return;
		}
		// プレハブの確認
		if (tapprefab == null) {
			return;
		}
		// Takes a pooled instance of the prefab and moves it to the tap's x and y.
		Transform transform = ObjectPool.GetGameObject (tapprefab).transform;
		tappoint.z = transform.position.z;	// Zは書き換えないように気をつける
		transform.position = tappoint;
	}

	public bool IsUIObject(){
		var touchs = Input.touches;
		if (touchs.Length == 0)
			return false;

		// Only the first touch is used: the loop breaks after one pass, so uitappoint reflects
		// touch 0.
		int max = touchs.Length;
		for (int i = 0; i < max; i++) {
			var touch = Input.GetTouch (i);
			uitappoint = ui_camera.ScreenToWorldPoint (touch.position);
			break;
		}
			
		// 検知
		Collider2D obj = Physics2D.OverlapPoint (uitappoint);
		if (null != obj) {
			// A collider on the layer named UI means the tap belongs to the interface, and
			// UpdateButton then skips the scene hit tests.
			return LayerMask.LayerToName (obj.gameObject.layer) == "UI";
		}
		return false;
	}

	private void UpdateButton(){
		if (IsUIObject ()) {
			return;
		}
		// The background is handled before the upper screen, so one touch over both can fire
		// events on both in the same frame.
		DeviceTapBg ();
		DeviceTapUp ();
	}

	// 背景
	private void DeviceTapBg(){
		// 透過領域では反応しない
		if (manager.GetBgObj.IsColl) {
			return;
		}
			
		var touchs = Input.touches;

		if (touchs.Length == 0) {
			
		} else {
			int max = touchs.Length;
			for (int i = 0; i < max; i++) {
				var touch = Input.GetTouch (i);
				bgtappoint = bgcamera.ScreenToWorldPoint (touch.position);

				DeviceTap2D (bgtappoint, touch,bgobjlayers);
			}
		}
	}

	// 上画面
	private void DeviceTapUp(){
		if (!upcamera.IsActive) {
			return;
		}
		// 透過領域では反応しない
		if (manager.GetUpScreen.IsColl) {
			return;
		}

		var touchs = Input.touches;
		if (touchs.Length == 0) {

		} else {
			int max = touchs.Length;
			for (int i = 0; i < max; i++) {
				var touch = Input.GetTouch (i);
				uptappoint = upcamera.ScreenToWorldPoint(touch.position);
				// The upper camera's type decides whether hits are found by a 3D physics ray or by
				// a 2D overlap test against upobjlayers.
				if (upcamera.cameratype == UpCamera.CameraType.Camera3D) {
					DeviceTap3D (touch);
				} else {
					DeviceTap2D (uptappoint, touch,upobjlayers);
				}
			}
		}
	}

	// Mouse : Device
	private void MouseTap2D(Vector2 point,LayerMask hitedlayer){
		// Mouse counterpart of DeviceTap2D: button down, held and up map to the same handlers, and
		// held also calls ButtonMove every frame.
		Collider2D col = Physics2D.OverlapPoint (point);
		// 衝突しているオブジェクトが見つかった時
		if (col != null) {
			// タッチ位置と直交したレイを生成する。
			RaycastHit2D hit = Physics2D.Raycast (point, -Vector2.up, float.PositiveInfinity);
			GameObject hitobj = hit.collider.gameObject;
			// ビットフラグを生成する検証用変数を作る.１ビットシフトもおk
			int val = 1 << hitobj.layer;
			// レイヤー種別を検証
			if (MyExtention.HasFlag (hitedlayer.value, val)) {
				if (Input.GetMouseButtonDown (0)) {// タップ時
					ButtonDown (hit.transform,point);
				} else if (Input.GetMouseButton (0)) {	// 長押し中
					ButtonStay ();
					ButtonMove (hit.transform);
				} else if (Input.GetMouseButtonUp (0)) { // 離した
					ButtonUp(hit.transform,point);
				}
			} else {
				ButtonMoved ();
			}
		} else {
			ButtonMoved ();
		}
	}
	// Mouse 3D
	private void MouseTap3D(Vector3 point){
		// レイを生成し、どのオブジェクトに当たるのか検知する。
		RaycastHit hit;
		Ray ray = upcamera.ScreenPointToRay (point);
		// rayを飛ばし、オブジェクトを検知する。
		bool istouch = Physics.Raycast (ray, out hit, float.PositiveInfinity);
		if (istouch) {
			// レイヤー種別を検知
			GameObject hitobj = hit.transform.gameObject;
			// ビットフラグを生成する検証用変数を作る.１ビットシフトもおk
			int val = 1 << hitobj.layer;
			// レイヤー種別を検証
			if (MyExtention.HasFlag (upobjlayers.value, val)) {//upobjlayers.value & val
				if (Input.GetMouseButtonDown (0)) {// タップ時
					ButtonDown (hit.transform,point);
				} else if (Input.GetMouseButton (0)) {	// 長押し中
					ButtonStay ();
					ButtonMove (hit.transform);
				} else if (Input.GetMouseButtonUp (0)) { // 離した
					ButtonUp(hit.transform,point);
				}
			} else {
				ButtonMoved ();
			}
		} else {
			ButtonMoved ();
		}
	}

	// デバイス：2D
	private void DeviceTap2D(Vector3 point,UnityEngine.Touch touch,LayerMask hitedlayer){
		// OverlapPoint only confirms that something is under the point; the handled object comes
		// from a downward raycast from that point.
		Collider2D col = Physics2D.OverlapPoint (point);
		// 衝突しているオブジェクトが見つかった時
		if (col != null) {
			// タッチ位置と直交したレイを生成する。
			RaycastHit2D hit = Physics2D.Raycast (point, -Vector2.up, float.PositiveInfinity);
			// The hit object's layer bit is tested against the mask: layer 5 gives 1 << 5 = 32,
			// which passes only if bit 5 is set.
			GameObject hitobj = hit.collider.gameObject;
			// ビットフラグを生成する検証用変数を作る.１ビットシフトもおk
			int val = 1 << hitobj.layer;
			// レイヤー種別を検証
			if (MyExtention.HasFlag (hitedlayer.value, val)) {
				if (touch.phase == TouchPhase.Began) {
					ButtonDown (hit.transform,point);
				} else if (touch.phase == TouchPhase.Moved) {
					ButtonMove (hit.transform);
				} else if (touch.phase == TouchPhase.Ended) {
					ButtonUp (hit.transform,point);
				} else if (touch.phase == TouchPhase.Stationary) {
					// 動かしていない
					ButtonStay ();
				}
			} else {
				// An object outside the mask, or no object at all, ends any drag in progress.
				ButtonMoved ();
			}
		} else {
			ButtonMoved ();
		}
	}

	// デバイス：3D
	private void DeviceTap3D(UnityEngine.Touch touch){
		// レイを生成し、どのオブジェクトに当たるのか検知する。
		RaycastHit hit;
		Ray ray = upcamera.ScreenPointToRay (touch.position);
		// rayを飛ばし、オブジェクトを検知する。
		bool istouch = Physics.Raycast (ray, out hit, float.PositiveInfinity);
		if (istouch) {
			// レイヤー種別を検知
			GameObject hitobj = hit.transform.gameObject;
			// ビットフラグを生成する検証用変数を作る.１ビットシフトもおk
			int val = 1 << hitobj.layer;
			// レイヤー種別を検証
			if (MyExtention.HasFlag (upobjlayers.value, val)) {
				if (touch.phase == TouchPhase.Began) {
					// The 3D path passes uptappoint, the upper camera's world point, to the tap
					// effect, not the ray's hit point.
					ButtonDown (hit.transform,uptappoint);
				} else if (touch.phase == TouchPhase.Moved) {
					ButtonMove (hit.transform);
				} else if (touch.phase == TouchPhase.Ended) {
					ButtonUp(hit.transform,uptappoint);
				} else if (touch.phase == TouchPhase.Stationary) {
					// 動かしていない
					ButtonStay ();
				}
			} else {
				ButtonMoved ();
			}
		} else {
			ButtonMoved ();
		}
	}

	// タップ時
	// ボタンのダウンイベント時の処理
	private void ButtonDown(Transform other,Vector3 touchpos){
		// １クリック～指を離すまで、1回だけ検知する
		if (istapdown) {
			return;
		}
		// アクティブを取得し
		// 指定のアクティブイベントを実行
		TapEffect (TapEffectTiming.Down,touchpos);
		EscapeSystem.IObjEvent ievent = other.gameObject.GetComponent<EscapeSystem.IObjEvent> ();
		if (ievent != null) {
			pre_downevent = ievent;
			if (ievent.IsButtonDown) {
				// Only Normal-type objects set the lock, so other types can receive further
				// presses in the same frame.
				if (ievent.type == EscapeSystem.IObjEvent.ObjType.Normal) {
					// 次のフレームまでタップを検知しないラグをつくる
					istapdown = true;
				}
				ievent.ButtonDown ();
			}
		}

		// IDownDetection clears the lock after one frame, so the block on further presses lasts
		// only through the current frame.
		if (istapdown) {
			StartCoroutine (IDownDetection ());
		}
	}

	private IEnumerator IDownDetection(){
		yield return null;
		istapdown = false;
		yield break;
	}

	// ボタンの離し時の処理
	private void ButtonUp(Transform other,Vector3 touchpos){
		// １クリック～指を離すまで、1回だけ検知する
		if (istapup) {
			return;
		}
		// アクティブを取得し
		// 指定のアクティブイベントを実行

		TapEffect (TapEffectTiming.Release,touchpos);
		// A release ends any drag and forgets the pressed object before the released object's
		// handler runs.
		isdrag = false;
		pre_dragevent = null;
		pre_downevent = null;
		EscapeSystem.IObjEvent ievent = other.gameObject.GetComponent<EscapeSystem.IObjEvent> ();
		if (ievent != null)	{
			if (ievent.IsButtonUp) {
				if (ievent.type == EscapeSystem.IObjEvent.ObjType.Normal) {
					// 次のフレームまでタップを検知しないラグをつくる
					istapup = true;
				}
				ievent.ButtonUp ();
			}
		}
		if (istapup) {
			StartCoroutine (IUpDetection ());
		}
	}

	private IEnumerator IUpDetection(){
		yield return null;
		istapup = false;
		yield break;
	}

	// ボタンの移行中の処理
	private void ButtonMove(Transform other){
		// アクティブを取得し
		// 指定のアクティブイベントを実行
		EscapeSystem.IObjEvent ievent = other.gameObject.GetComponent<EscapeSystem.IObjEvent> ();
		if (ievent != null) {
			if (pre_dragevent == null) {
				pre_dragevent = ievent;
			} else if (pre_dragevent != ievent) {
				// 差し替え前イベントを止める		
				pre_dragevent.ButtonMoved();
				// 新規に更新
				pre_dragevent = ievent;
			}
			isdrag = true;
			ievent.ButtonMove ();
		}
	}

	// ドラッグ終了時の処理
	private void ButtonMoved(){
		// Does nothing unless a drag is running, so repeated misses call ButtonMoved at most once.
		if (isdrag && pre_dragevent != null) {
			isdrag = false;
			pre_dragevent.ButtonMoved ();	// これで止まる。
			pre_dragevent = null;
			pre_downevent = null;
		}
	}

	/// <summary>
	/// A press that has not become a drag notifies the pressed object; during a drag the dragged
	/// object is notified instead.
	/// </summary>
	private void ButtonStay(){
		// オブジェの上を調べ続けている
		if (!isdrag && pre_downevent != null) {
			pre_downevent.ButtonStay ();
		} else if (isdrag && pre_dragevent != null) {
			pre_dragevent.ButtonStay ();
		}
	}
}
