/*
 * Shows one modal text dialog with one or two buttons above the rest of the UI. Show tears down
 * any earlier dialog, adds this component under the Anchor object and stores the text, labels and
 * callbacks on the new instance. Unity's Start then builds the background, label and buttons from
 * those fields. A click on a button or on the close sprite runs the matching callback, if there is
 * one, then destroys the dialog through destory, which also clears the static instance and style.
 */
using UnityEngine;

public delegate void VoidCallback();

public class TipDialogC : MonoBehaviour{	
	/// <summary>
	/// 版本更新资源下载后重载
	/// </summary>
	public const int WIN_UPDATE_RESOURCE_BG = 1;
	/// <summary>
	/// 版本更新资源下载后重载
	/// </summary>
	public const int WIN_UPDATE_RESOURCE = 2;

	public int size_w=390;
	public int size_h=145;
	UISprite dialogBg;
	UILabel tipLbl;
	ButtonC btn1;
	ButtonC btn2;
	VoidCallback btnCallBack1;
	VoidCallback btnCallBack2;
	/// <summary>
	/// 提示内容
	/// </summary>
	string dialogTip;
	/// <summary>
	/// 按钮1提示
	/// </summary>
	string btnLabel1;
	/// <summary>
	/// 按钮2提示
	/// </summary>
	string btnLabel2;
	/// <summary>
	/// 按钮个数
	/// </summary>
	int btnNum;
	public static int type;
	public const int TOP_EFFECT_READERQ = 3500;
	UISprite btnClose;
	/// <summary>
	/// Read once, in Start, and 1 selects the layout with the close sprite. Show calls destory,
	/// which resets this to 0, so a caller has to set it after Show and before Start runs.
	/// </summary>
	public static int style = 0;
	void Start () {
		this.name="TipDialog";
		UIPanel panel=this.gameObject.AddComponent<UIPanel>();
		panel.depth = 1500;
		panel.renderQueue = UIPanel.RenderQueue.StartAt;
		panel.startingRenderQueue = TOP_EFFECT_READERQ + 10;
		// Spans the whole screen on the dialog root, so clicks anywhere land on the dialog.
		BoxCollider boxCollider=this.gameObject.AddComponent<BoxCollider>();
		boxCollider.size=new Vector3(Screen.width,Screen.height,1);
		dialogBg=UICreateC.createUISprite(gameObject,"tips",0,-5,null,MyUISettingsC.atlasAutoUpdate);
		dialogBg.SetDimensions(size_w, size_h);
		dialogBg.depth = 0;
		UICreateC.createUISprite(gameObject,"girl",-195,0,null,MyUISettingsC.atlasAutoUpdate);
		
		
		tipLbl=UICreateC.createLabel(gameObject,dialogTip,-130,72,100,30);
		tipLbl.color=new Color32(142,76,22,255);
		tipLbl.SetDimensions(310, 128);
		tipLbl.effectStyle=UILabel.Effect.None ;
		tipLbl.overflowMethod=UILabel.Overflow.ClampContent;
		tipLbl.alignment=NGUIText.Alignment.Center;
		tipLbl.fontSize=22;
		tipLbl.spacingY=10;
		// With the default 390x145 size this is (-195+80, 72-80) = (-115, -8). Integer division
		// drops the half from 145/2.
		tipLbl.transform.localPosition=new Vector3(-size_w/2+80,size_h/2-80,0);
		tipLbl.depth = 1;
		if(tipLbl.bitmapFont==null){
			tipLbl.bitmapFont=MyUISettingsC.assetFont;
		}
		// With two buttons they sit at x=-70 and x=70; with one button, button 1 is centred at
		// x=0.
		int offsetX=btnNum==2?-70:0;
		
		//按钮1
		btn1=UICreateC.createButton(gameObject,btnLabel1,0,0,130,59,30);
		btn1.name="Button1";
		btn1.transform.localPosition=new Vector3(offsetX,-140,0);
		btn1.setDepth(2);
		btn1.onClick=OnButtonClick;
		btn1.atlas = MyUISettingsC.atlasAutoUpdate;
		if(btnNum==2){//如果有两个按钮
			//按钮2
			btn2=UICreateC.createButton(gameObject,btnLabel2,0,0,130,59,30);
			btn2.onClick=OnButtonClick;
			btn2.name="Button2";
			btn2.setDepth(2);
			btn2.transform.localPosition=new Vector3(-offsetX,-140,0);
			btn2.atlas = MyUISettingsC.atlasAutoUpdate;
		}

		if(style == 1){
			tipLbl.transform.localPosition = new Vector3(0, 80, 0);
			// Placed at the half-size corner, (195,72) for the default size. Its name, close,
			// matches no case in OnButtonClick, so clicking it only destroys the dialog.
			btnClose = UICreateC.createUISprite(gameObject,"close_press",size_w/2,size_h/2, OnButtonClick, MyUISettingsC.atlasAutoUpdate);
			btnClose.gameObject.name = "close";
			btnClose.depth = 2;
			btn1.setLocation(0,-10,-10);
			if(btn2 != null){
				btn2.setLocation(0,-140,-10);
			}
		}
		// Polls every 0.1 s until button 1 has a label, then stops. Button 2 is handled on the
		// same ticks but does not decide when polling ends.
		InvokeRepeating("setFont",0.1f,0.1f);
	}
	void setFont(){
		if(btn1!=null){
			if(btn1.label!=null ){
				if(btn1.label.bitmapFont==null ){
					btn1.label.ambigiousFont =MyUISettingsC.assetFont;
				}
				CancelInvoke("setFont");
			}
		}
		if(btn2 != null && btn2.label != null){
			if(btn2.label.bitmapFont==null ){
				btn2.label.ambigiousFont =MyUISettingsC.assetFont;
			}
		}
	}
	void OnButtonClick (GameObject go) {
		switch(go.name){
			case "Button1":
				if(btnCallBack1!=null){
					btnCallBack1();
				}
			break;
			case "Button2":
				if(btnCallBack2!=null){
					btnCallBack2();
				}
			break;
		}
		
		destory();
	}
	public static void Show(string tip,VoidCallback btnCallBack1,VoidCallback btnCallBack2=null, string btnLbl1="确定", string btnLbl2="取消" , int btnNum = 0, int t=0) {
		destory();
		instance=UICreateC.create<TipDialogC>(GameObject.Find("Anchor"));
		instance.gameObject.transform.localPosition=new Vector3(0,0,-300);
		instance.dialogTip=tip;
		instance.btnLabel1=btnLbl1;
		instance.btnLabel2=btnLbl2;
		instance.btnCallBack1=btnCallBack1;
		instance.btnCallBack2=btnCallBack2;
		type=t;
		// The button count comes from btnCallBack2 alone: non-null gives two buttons, null gives
		// one.
		if(btnCallBack2 != null){
			instance.btnNum = 2;
		}else{
			instance.btnNum = 1;
		}
	}
	 static TipDialogC instance=null;
	public static bool IsOpen(){//判断是否打开
		return instance !=null;
	}
	public static void destory(){
		style = 0;
		if(instance!=null){
			GameObject.Destroy(instance.gameObject);
			instance=null;
		}
	}
}
