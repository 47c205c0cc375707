using UnityEngine;
using System;
public class UICreateC
{
	/// <summary>
	/// The prefab "testGameObject" is loaded from Resources on every call. p must be non-null
	/// because its layer and transform are read.
	/// </summary>
	public static GameObject createGameObject(GameObject p,float x=0,float y=0,float z=0)
	{	
		GameObject o = UnityEngine.Object.Instantiate(Resources.Load("testGameObject")) as UnityEngine.GameObject;
		o.name="gameObject";
		o.layer=p.layer;
		// Setting the parent keeps the world transform, which changes the local values. Rotation,
		// scale and position are therefore reset afterwards so they are exact relative to p.
		o.transform.parent = p.transform;
		o.transform.localRotation=Quaternion.identity;
		o.transform.localScale=Vector3.one;
		o.transform.localPosition=new Vector3(x,y,z);
		return o;
	}
	/// <summary>
	/// 创建UISprite
	/// </summary>
	/// <returns>The UISprite.</returns>
	/// <param name="p">P.</param>
	/// <param name="spriteName">Sprite name.</param>
	public static UISprite createUISprite(GameObject p,string spriteName,float x=0,float y=0, UIEventListener.VoidDelegate onClick = null ,UIAtlas atlas=null)
	{
		// Atlases are searched in the order atlas, atlas2, atlas3, and the first one holding the
		// sprite wins. If none holds it, atlas stays null and the GetSprite call below throws.
		if(atlas==null){//atlas文件校验
			if(MyUISettingsC.atlas.GetSprite(spriteName)!=null){
				atlas=MyUISettingsC.atlas;
			}else if(MyUISettingsC.atlas2.GetSprite(spriteName) != null){
				atlas=MyUISettingsC.atlas2;
			}else if(MyUISettingsC.atlas3.GetSprite(spriteName) != null){
				atlas=MyUISettingsC.atlas3;
			}
		}
		UISpriteData spriteData= atlas.GetSprite(spriteName);//取得UISpriteData对象
		GameObject o=createGameObject(p,x,y);
		UISprite sp=o.AddComponent<UISprite>();
		//设置UISprite的type属性
		if(spriteData.borderBottom!=0 || spriteData.borderTop !=0 ||spriteData.borderLeft!=0 ||spriteData.borderRight!=0 )
		{
			sp.type=UISprite.Type.Sliced ;
		}
		sp.depth = 0;
		sp.name="UISprite";
		sp.atlas=atlas;
		sp.spriteName=spriteName;
		sp.MakePixelPerfect();
		if (onClick != null) {
			UIEventListener listener=UIEventListener.Get(sp.gameObject);
			listener.onClick=onClick;
			// NGUI delivers clicks only to objects with a collider. It is sized to the sprite, and
			// autoResizeBoxCollider keeps it matching later size changes.
			BoxCollider boxCollider=sp.gameObject.AddComponent<BoxCollider>();
			boxCollider.size=new Vector3(sp.width,sp.height,0);
			sp.autoResizeBoxCollider=true;
		}
		return sp;

	}
	public static T create<T>( GameObject p,float x=0,float y=0) where T:Component
	{
		GameObject o = createGameObject(p,x,y);
		return o.AddComponent<T>();
	}
	/// <summary>
	/// 创建一个UILabel
	/// </summary>
	/// <returns>The label.</returns>
	/// <param name="p">P.</param>
	/// <param name="lab">Lab.</param>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="w">The width.</param>
	/// <param name="h">The height.</param>
	public static UILabel createLabel(GameObject p,string lab="label",int x=0,int y=0,int w=100,int h=30)
	{
		GameObject o=createGameObject(p,x,y);
		UILabel uiLabel=o.AddComponent<UILabel>();
		uiLabel.bitmapFont=MyUISettingsC.font;
		uiLabel.text=lab;

		uiLabel.color = Color.white;
		// Labels use depth 1 and sprites made here use depth 0, so a label drawn over a sprite
		// from this class renders above it.
		uiLabel.depth=1;
		uiLabel.pivot=UIWidget.Pivot.Left;
		uiLabel.keepCrispWhenShrunk =UILabel.Crispness.Never ;
		uiLabel.transform.localScale=Vector3.one;
		uiLabel.overflowMethod=UILabel.Overflow.ResizeFreely;
		uiLabel.effectStyle=UILabel.Effect.Shadow;
		uiLabel.effectColor = new Color(0,0,0,255);
		uiLabel.SetDimensions(w, h);
		uiLabel.transform.localPosition=new Vector3(x,y,0);

		return uiLabel;
	}

	/// <summary>
	/// 创建一个背景,类似平面的背景
	/// </summary>
	/// <returns>The simple bg c.</returns>
	/// <param name="p">P.</param>
	/// <param name="url">URL.</param>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="w">The width.</param>
	/// <param name="h">The height.</param>
	/// <param name="z">The z coordinate.</param>
	public static SimpleBgC createSimpleBgC(GameObject p,string url="",int x=0,int y=0,int w=10,int h=10,float z=0f)
	{
		// Unlike createGameObject, no prefab is loaded and the local rotation and scale are not
		// reset here.
		GameObject o=new GameObject(); 
		SimpleBgC simpleBgC=o.AddComponent<SimpleBgC>();
		o.name="bg";
		o.layer=p.layer;
		o.transform.parent = p.transform;
		simpleBgC.setSize(w,h);
		simpleBgC.Url=url;
		simpleBgC.setLocation(x,y,z);
		return simpleBgC;
	}
	/// <summary>
	/// 创建一个UILabel，这里设置成黑色字体的，
	/// </summary>
	/// <returns>The black label.</returns>
	/// <param name="p">P.</param>
	/// <param name="lab">Lab.</param>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="w">The width.</param>
	/// <param name="h">The height.</param>
	public static UILabel createBlackLabel(GameObject p,string lab="label",int x=0,int y=0,int w=100,int h=30)
	{
		GameObject o=createGameObject(p,x,y);
		UILabel uiLabel=o.AddComponent<UILabel>();
		uiLabel.bitmapFont=MyUISettingsC.font;
		uiLabel.text=lab;
		uiLabel.color=new Color32(0,0,0,255);
		uiLabel.depth=1;
		uiLabel.pivot=UIWidget.Pivot.Left;
		uiLabel.keepCrispWhenShrunk =UILabel.Crispness.Never ;
		uiLabel.transform.localScale=Vector3.one;
		uiLabel.overflowMethod=UILabel.Overflow.ResizeFreely;
		uiLabel.SetDimensions(w, h);
		uiLabel.transform.localPosition=new Vector3(x,y,0);
		return uiLabel;
	}
	/// <summary>
	/// 创建一个UIButton
	/// </summary>
	/// <returns>The button.</returns>
	/// <param name="p">P.</param>
	/// <param name="lab">Lab.</param>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="w">The width.</param>
	/// <param name="h">The height.</param>
	public static ButtonC createButton(GameObject p,string lab="button",int x=0,int y=0,int w=85,int h=45,int fontSize=18)
	{
		GameObject o = new GameObject();
		ButtonC btn = o.AddComponent<ButtonC>();
		o.name="mybutton";
		o.layer=p.layer;
		o.transform.parent = p.transform;
		btn.setText(lab);
		btn.setSize(w,h);
		// Buttons always get z = -10 whatever the caller passes; only x and y come from the
		// arguments.
		btn.setLocation(x,y,-10);
		btn.FontSize = fontSize;
		return btn;
	}
}
