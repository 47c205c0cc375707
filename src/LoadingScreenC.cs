/*
 * Shows a full-screen loading overlay as a lazily created singleton with a background picture,
 * tips label, dark backing sprite and progress bar. getInstance creates the object, and Start
 * builds the widgets on its first frame. Calls to show or setPrgress made before that only record
 * state such as barStr, barValue, isBarVisible, _type and uiPanelDepth, and Start applies it. show
 * moves mainUI offscreen, schedules a forced hide for screens other than the update-check ones,
 * and opens the hide gate after MINDELAY_TIME. hide waits for that gate, then fades the text panel
 * out. changeScene reparents the overlay under the next scene's anchor before it destroys the
 * previous scene's root objects.
 */
using UnityEngine;

public class LoadingScreenC : MonoBehaviour
{
	private string barStr = string.Empty;

	/// <summary>
	/// Screen types passed to show and changeScene. BEGIN_LOAD and CODE_UPDATE skip the automatic
	/// hide, and BEGIN_LOAD is the only type that can be shown again while the overlay is already
	/// up.
	/// </summary>
	public const int BEGIN_LOAD = 0;

	public const int ENTER_LOAD = 1;

	public const int CODE_UPDATE = 2;

	public const int LOGIN = 3;

	public static bool isChangeScene = false;

	/// <summary>
	/// Seconds after show before hide is invoked automatically. MINDELAY_TIME is the shortest time
	/// the overlay stays up before a hide can start the fade.
	/// </summary>
	private const float MAXDELAY_TIME = 13f;

	private const float MINDELAY_TIME = 1f;

	private int msgIndex;

	private static LoadingScreenC instance;

	private UILabel tipsLabel;

	private BoxCollider panelCollider;

	/// <summary>
	/// Set by show and cleared when the fade begins or on dispose. While it is true, show ignores
	/// every type except BEGIN_LOAD.
	/// </summary>
	public static bool isShow;

	private UIPanel txtContain;

	private UIPanel effectContain;

	private UISprite transparentBg;

	private LoadProgressBarC loadBar;

	/// <summary>
	/// 0 for BEGIN_LOAD and 50 for other types. The effect panel sits at this depth plus 1 and the
	/// progress bar at plus 3.
	/// </summary>
	private int uiPanelDepth;

	private GameObject go;

	public int barValue;

	private bool isBarVisible;

	private int bgWidth = 1136;

	private int bgHeight = 640;

	private int _type;

	private bool canHide;

	/// <summary>
	/// Set by hide. If hide arrives before canHide is true, canHideFunc runs hide again once the
	/// minimum delay has passed.
	/// </summary>
	private bool isForBidden;

	/// <summary>
	/// Alpha applied to txtContain during the fade; show resets it to 1.
	/// </summary>
	private float currentAlpla = 1f;

	private SimpleBgC bgs;

	private SimpleBgC bgs2;

	private UITexture bgLoading;

	private bool hasBg;

	public static Color bgColor = new Color(0f, 0f, 0f, 1f);

	private static GameObject login_bgPanel;

	private static GameObject login_cam;

	private static GameObject login_model;

	private static GameObject login_Root;

	private GameObject mainUI;

	/// <summary>
	/// mainUI's own local position, captured the first time mainUI is found and restored when the
	/// overlay hides.
	/// </summary>
	private Vector3 pos;

	private void Start()
	{
		txtContain = NGUITools.AddChild<UIPanel>(gameObject);
		txtContain.name = "mcContain";
		txtContain.transform.localPosition = new Vector3(0f, 0f, 0f);
		txtContain.transform.localScale = Vector3.one;
		txtContain.depth = uiPanelDepth;
		txtContain.renderQueue = UIPanel.RenderQueue.StartAt;
		// Starts this panel's render queue at 3500, so its widgets draw after materials that use
		// lower queues.
		txtContain.startingRenderQueue = 3500;
		txtContain.transform.localPosition = new Vector3(0f, 0f, 0f);
		tipsLabel = UICreateC.createLabel(txtContain.gameObject, string.Empty, 0, -Screen.height / 2, 100, 30);
		tipsLabel.pivot = UIWidget.Pivot.Center;
		tipsLabel.alignment = NGUIText.Alignment.Center;
		tipsLabel.depth = 2;
		tipsLabel.fontSize = 24;
		tipsLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
		tipsLabel.SetDimensions(800, 100);
		bgs2 = UICreateC.createSimpleBgC(txtContain.gameObject, string.Empty, 0, 0, Screen.width, Screen.height, 0f);
		bgs2.loadOverFun = loadBgComplete;
		bgs2.depth = 0;
		bgs2.transform.localPosition = Vector3.zero;
		// bgs2 gets loading3 only for ENTER_LOAD. bgs gets loading1 for BEGIN_LOAD and CODE_UPDATE
		// and loading2 for the other types. For ENTER_LOAD, randomBgPic then shows just one of the
		// two.
		if (_type == ENTER_LOAD)
		{
			bgs2.Url = "loading/loading3.jpg";
		}
		bgs2.gameObject.SetActive(false);
		bgs = UICreateC.createSimpleBgC(txtContain.gameObject, string.Empty, 0, 0, Screen.width, Screen.height, 0f);
		bgs.loadOverFun = loadBgComplete;
		bgs.depth = 0;
		bgs.transform.localPosition = Vector3.zero;
		if (_type == BEGIN_LOAD)
		{
			bgs.Url = "loading/loading1.jpg";
		}
		else if (_type == CODE_UPDATE)
		{
			bgs.Url = "loading/loading1.jpg";
		}
		else
		{
			bgs.Url = "loading/loading2.jpg";
		}
		if (_type != ENTER_LOAD)
		{
			bgs.gameObject.SetActive(true);
		}
		randomBgPic();
		effectContain = NGUITools.AddChild<UIPanel>(gameObject);
		effectContain.name = "effectContain";
		effectContain.transform.localPosition = new Vector3(0f, 0f, 0f);
		effectContain.transform.localScale = Vector3.one;
		effectContain.depth = uiPanelDepth + 1;
		if (MyUISettingsC.atlas != null)
		{
			// The backing sprite is only built once the main atlas is set. It is 10 units larger
			// than the screen and anchored top-left 5 units outside it, so for a 1280x720 screen
			// it spans 1290x730 from (-645, 365).
			transparentBg = UICreateC.createUISprite(txtContain.gameObject, "black_bg", 480f, -320f);
			transparentBg.name = "transparentBg";
			transparentBg.atlas = MyUISettingsC.atlas;
			transparentBg.type = UISprite.Type.Sliced;
			transparentBg.spriteName = "black_bg";
			transparentBg.pivot = UIWidget.Pivot.TopLeft;
			transparentBg.color = bgColor;
			transparentBg.depth = 0;
			transparentBg.SetDimensions(Screen.width + 10, Screen.height + 10);
			transparentBg.transform.localPosition = new Vector3(-(5 + Screen.width / 2), 5 + Screen.height / 2, 0f);
		}
		// updateScreen must run first so V_height is current. The bar sits 60 units above the
		// bottom edge, so V_height 720 gives barY -300, and the tips label is placed 40 above it
		// at -260.
		MapConfigC.updateScreen();
		float barY = -MapConfigC.V_height / 2 + 60;
		loadBar = UICreateC.create<LoadProgressBarC>(txtContain.gameObject, -370f, barY);
		loadBar.name = "loadBar";
		loadBar.setDepth(uiPanelDepth + 3);
		loadBar.setText(barStr);
		loadBar.setValue(barValue);
		loadBar.gameObject.SetActive(isBarVisible);
		panelCollider = NGUITools.AddWidgetCollider(gameObject);
		panelCollider.center = new Vector3(0f, 0f, 0f);
		panelCollider.size = new Vector3(Screen.width, Screen.height, 0f);
		// Taking the larger ratio makes the background cover the whole view and crop the other
		// axis. For a 1280x960 view the fitted 16:9 box is about 1280x719, so it is scaled by
		// 960/719 to about 1709x960 and the sides are cropped.
		float heightScale = (float)MapConfigC.V_height / MapConfigC.bgHeight;
		float widthScale = (float)MapConfigC.V_width / MapConfigC.bgWidth;
		float bgScale = Mathf.Max(heightScale, widthScale);
		bgs.setSize((int)(MapConfigC.bgWidth * bgScale), (int)(MapConfigC.bgHeight * bgScale));
		bgs2.setSize((int)(MapConfigC.bgWidth * bgScale), (int)(MapConfigC.bgHeight * bgScale));
		tipsLabel.transform.localPosition = new Vector3(0f, barY + 40f, -80f);
		onFrame();
	}

	private void onFrame()
	{
	}

	/// <summary>
	/// Only acts for ENTER_LOAD once both backgrounds exist. Random.Range(0, 10) returns 0–9, so
	/// 6–9 (four in ten) show bgs and 0–5 show bgs2.
	/// </summary>
	private void randomBgPic()
	{
		if (bgs2 == null || bgs == null)
		{
			return;
		}
		if (_type != ENTER_LOAD)
		{
			return;
		}
		if (Random.Range(0, 10) > 5)
		{
			bgs2.gameObject.SetActive(false);
			bgs.gameObject.SetActive(true);
		}
		else
		{
			bgs2.gameObject.SetActive(true);
			bgs.gameObject.SetActive(false);
		}
	}

	private void loadBgComplete(string path)
	{
	}

	/// <summary>
	/// Creates the overlay on first use under the active object named "Anchor", 200 units toward
	/// the camera on z. It requires that object to exist. dispose clears instance, so the next call
	/// builds a fresh overlay.
	/// </summary>
	public static LoadingScreenC getInstance()
	{
		if (instance == null)
		{
			GameObject go = new GameObject();
			instance = go.AddComponent<LoadingScreenC>();
			go.name = "LoadingScreenC";
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			instance.go = go;
			instance.go.transform.localScale = Vector3.one;
			GameObject anchor = GameObject.Find("Anchor");
			instance.go.layer = anchor.layer;
			instance.go.transform.parent = anchor.transform;
			go.transform.localPosition = new Vector3(0f, 0f, -200f);
		}
		return instance;
	}

	/// <summary>
	/// Stores the text and value so Start can apply them if the bar isn't built yet. Values over
	/// 100 are clamped, so 150 becomes 100; negative values pass through unchanged.
	/// </summary>
	public void setPrgress(string str, int value)
	{
		isBarVisible = true;
		barStr = str;
		if (value > 100)
		{
			value = 100;
		}
		barValue = value;
		if (loadBar)
		{
			loadBar.gameObject.SetActive(true);
			loadBar.setText(str);
			loadBar.setValue(value);
		}
	}

	public void show(int type = ENTER_LOAD, int pro = 100)
	{
		// A repeated BEGIN_LOAD restarts the timers and depth while the overlay is shown. Other
		// repeated types are dropped.
		if (isShow && type != BEGIN_LOAD)
		{
			return;
		}
		CancelInvoke("onFrame");
		InvokeRepeating("onFrame", 3f, 3f);
		onFrame();
		if (type == ENTER_LOAD)
		{
			randomBgPic();
		}
		else if (type == BEGIN_LOAD || type == CODE_UPDATE)
		{
			if (bgs2 != null)
			{
				bgs2.gameObject.SetActive(false);
			}
			if (bgs != null)
			{
				bgs.gameObject.SetActive(true);
			}
		}
		else
		{
			if (bgs2 != null)
			{
				bgs2.gameObject.SetActive(false);
			}
			if (bgs != null)
			{
				bgs.gameObject.SetActive(false);
			}
		}
		SetIsHideMainUI(true);
		gameObject.SetActive(true);
		isShow = true;
		currentAlpla = 1f;
		_type = type;
		// The update-check screen uses depth 0; the others use depth 50 so they draw above the
		// game UI panels.
		if (type == BEGIN_LOAD)
		{
			uiPanelDepth = 0;
			setPrgress("正在检查更新.....", pro);
		}
		else
		{
			uiPanelDepth = 50;
			setPrgress("加载中.....", pro);
		}
		// Relies on the static instance created by getInstance, not on this component's own go
		// field.
		instance.go.transform.localScale = Vector3.one;
		if (txtContain != null)
		{
			txtContain.alpha = currentAlpla;
			txtContain.depth = uiPanelDepth;
			effectContain.depth = uiPanelDepth + 1;
			if (loadBar != null)
			{
				loadBar.setDepth(uiPanelDepth + 3);
			}
		}
		// Re-arms the hide gate. Any hide in the next MINDELAY_TIME seconds only records the
		// request, which canHideFunc then completes.
		canHide = false;
		isForBidden = false;
		CancelInvoke("canHideFunc");
		CancelInvoke("hide");
		// Update-check screens stay until hide is called; other screens are forced to hide after
		// MAXDELAY_TIME.
		if (type != BEGIN_LOAD && type != CODE_UPDATE)
		{
			Invoke("hide", MAXDELAY_TIME);
		}
		Invoke("canHideFunc", MINDELAY_TIME);
	}

	/// <summary>
	/// 切换场景
	/// </summary>
	/// <param name="oldType">旧的场景</param>
	/// <param name="newType">新的场景</param>
	public void changeScene(int oldType, int newType)
	{
		// Leaving code update: the overlay is moved under the auto-update anchor and shown as
		// BEGIN_LOAD before the update roots are destroyed, because Destroy also removes an
		// object's children. Both spellings of each root name are looked up.
		if (oldType == CODE_UPDATE)
		{
			GameObject autoUpdateAnchor = GameObject.Find("AutoUpdate/Camera/Anchor");
			if (autoUpdateAnchor != null && instance != null)
			{
				instance.go.layer = autoUpdateAnchor.layer;
				instance.go.transform.parent = autoUpdateAnchor.transform;
				instance.go.transform.localScale = Vector3.one;
				instance.go.transform.localPosition = new Vector3(0f, 0f, -200f);
			}
			getInstance().show(BEGIN_LOAD);
			GameObject lowerCaseRoot = GameObject.Find("codeUpdate");
			GameObject root = GameObject.Find("CodeUpdate");
			if (lowerCaseRoot != null)
			{
				Object.Destroy(lowerCaseRoot);
			}
			if (root != null)
			{
				Object.Destroy(root);
			}
		}
		// Leaving the auto-update check: the overlay is moved under the main UI root's anchor and
		// hidden, then both spellings of the auto-update root are destroyed.
		if (oldType == BEGIN_LOAD)
		{
			GameObject uiRootAnchor = GameObject.Find("UI Root (2D)/Camera/Anchor");
			if (uiRootAnchor != null && instance != null)
			{
				instance.go.layer = uiRootAnchor.layer;
				instance.go.transform.parent = uiRootAnchor.transform;
				instance.go.transform.localScale = Vector3.one;
				instance.go.transform.localPosition = new Vector3(0f, 0f, -200f);
			}
			getInstance().hide();
			GameObject lowerCaseRoot = GameObject.Find("autoUpdate");
			GameObject root = GameObject.Find("AutoUpdate");
			if (lowerCaseRoot != null)
			{
				Object.Destroy(lowerCaseRoot);
			}
			if (root != null)
			{
				Object.Destroy(root);
			}
		}
		// Only LOGIN goes on. It shows ENTER_LOAD with progress 0, then destroys the stored login
		// scene objects.
		if (oldType != LOGIN)
		{
			return;
		}
		GameObject anchor = GameObject.Find("UI Root (2D)/Camera/Anchor");
		if (anchor != null && instance != null)
		{
			instance.go.layer = anchor.layer;
			instance.go.transform.parent = anchor.transform;
			instance.go.transform.localScale = Vector3.one;
			instance.go.transform.localPosition = new Vector3(0f, 0f, -200f);
		}
		getInstance().show(ENTER_LOAD, 0);
		if (login_bgPanel != null)
		{
			Object.Destroy(login_bgPanel);
		}
		if (login_cam != null)
		{
			Object.Destroy(login_cam);
		}
		if (login_model != null)
		{
			Object.Destroy(login_model);
		}
		if (login_Root != null)
		{
			Object.Destroy(login_Root);
		}
	}

	/// <summary>
	/// Opens the hide gate once MINDELAY_TIME has passed, and completes any hide that arrived
	/// earlier.
	/// </summary>
	private void canHideFunc()
	{
		CancelInvoke("canHideFunc");
		canHide = true;
		if (isForBidden)
		{
			hide();
		}
	}

	/// <summary>
	/// Always restores mainUI and records the request. The fade only starts when the gate is open
	/// and the overlay is shown; otherwise canHideFunc retries it.
	/// </summary>
	public void hide()
	{
		SetIsHideMainUI(false);
		isForBidden = true;
		isBarVisible = false;
		if (canHide && isShow)
		{
			isShow = false;
			CancelInvoke("hide");
			CancelInvoke("downAlpla");
			InvokeRepeating("downAlpla", 0.1f, 0.1f);
		}
	}

	/// <summary>
	/// Each 0.1 s tick lowers alpha by 0.2 from 1. After five or six ticks, depending on float
	/// rounding, alpha is at or below 0. It is then clamped to 0, the object is deactivated and the
	/// ticks stop.
	/// </summary>
	private void downAlpla()
	{
		currentAlpla -= 0.2f;
		if (currentAlpla <= 0f)
		{
			gameObject.SetActive(false);
			currentAlpla = 0f;
			CancelInvoke("downAlpla");
		}
		txtContain.alpha = currentAlpla;
	}

	/// <summary>
	/// Looks up mainUI lazily and caches its original position on that first lookup. Hiding moves
	/// it to x = 1500, and showing it again puts back the cached position.
	/// </summary>
	private void SetIsHideMainUI(bool isHide)
	{
		if (mainUI == null)
		{
			mainUI = GameObject.Find("mainUI");
			if (mainUI != null)
			{
				pos = mainUI.transform.localPosition;
			}
		}
		if (mainUI != null)
		{
			if (isHide)
			{
				mainUI.transform.localPosition = new Vector3(1500f, 0f, 0f);
			}
			else
			{
				mainUI.transform.localPosition = pos;
			}
		}
	}

	/// <summary>
	/// Tears down the overlay and clears the singleton. hide runs first so mainUI is restored.
	/// </summary>
	public void dispose()
	{
		hide();
		isShow = false;
		CancelInvoke("hide");
		CancelInvoke("downAlpla");
		CancelInvoke("onFrame");
		if (loadBar != null)
		{
			loadBar.dispose();
			loadBar = null;
		}
		if (transparentBg != null)
		{
			Object.Destroy(transparentBg);
			transparentBg = null;
		}
		if (loadBar != null)
		{
			Object.Destroy(loadBar);
			loadBar = null;
		}
		if (bgs != null)
		{
			// Unload clears the texture reference and URL before the component is destroyed.
			bgs.Unload();
			Object.Destroy(bgs);
			bgs = null;
		}
		if (bgLoading != null)
		{
			Object.Destroy(bgLoading);
			bgLoading = null;
		}
		instance = null;
		Object.Destroy(gameObject);
	}
}
