/*
 * Builds resource locations: a cached CDN base URL, plus local roots chosen per
 * Application.platform. Local roots are either inside the build (StreamingAssets, Raw or the APK
 * assets) or in persistent or sibling folders. GetRealResourcesRootPath is the hub most helpers
 * call, with a subfolder and file name appended. Because isNewestFileInInlay returns true, it
 * picks the in-build root whenever that name is non-empty. serverRes redirects the root to the CDN
 * URL. Several helpers pick the extension by platform: .os on iPhone, .web on the web player and
 * .ab elsewhere.
 */
using System;
using UnityEngine;
public class UrlManagerC
{
	public static String serverRootPath {
		get { return SceneData.serverRootPath;}
		// Clearing the cache makes the next getUrl rebuild the URL with the new root.
		set { SceneData.serverRootPath = value;serverResourcesPath=string.Empty;}
	}

	static String extensionName=".unity3d";
	static String sceneExtensionName=".unity";
	public static bool serverRes=false;
	static String serverResourcesPath = string.Empty; 
     public static string getUrl(){
		 // Built once and then reused. Changing ServerConfigC.cdn_server alone does not refresh
		 // it; only setting serverRootPath clears the cache.
		 if(serverResourcesPath == string.Empty)
		 {
			 serverResourcesPath="http://" + ServerConfigC.cdn_server + serverRootPath + "/xiyouResources";
		 }
		 return serverResourcesPath;
		}
	public static string getNewTime(){
		return "?"+DateTime.Now.Ticks;
	}
	
	/// <summary>
	/// 返回相应平台的资源路径，安卓和IOS不一样的在于，路径问题！所以这部分单独出来
	/// </summary>
	/// <returns>The path.</returns>
	/// <param name="path">Path.</param>
	public static string GetPath(string path)
	{
		if(serverRes)
		{
			return path;
		}
		string ret = path;
		//windows
		if(Application.platform==RuntimePlatform.WindowsPlayer)
		{
			ret = "file://"+path;
		}
		//editor
		if(Application.platform==RuntimePlatform.WindowsEditor)
		{
			ret = "file://"+path;
		}
		if(Application.platform==RuntimePlatform.Android)
		{
			ret = "file://" + path;
		}
		//ios, osx editor
		if(Application.platform==RuntimePlatform.IPhonePlayer || Application.platform==RuntimePlatform.OSXEditor)
		{
			ret = "file://"+path;
		}
		
		return ret;
	}
	/// <summary>
	/// 输出相对路径，也是资源的根路径！，、
	/// 输出的资源根路径有三个值：AssetBundle,streamingAsset,Raw(ios)
	/// </summary>
	/// <returns>The resources root path.</returns>
	/// <param name="fileName">File name.</param>
	/// <param name="isInlayPath">File name.</param>
	public static string GetRealResourcesRootPath(string fileName="", bool isInlayPath = false){
		// An empty fileName uses the caller's isInlayPath, while a non-empty one always sets
		// isLoadInlay to true. The choice is kept in the static field, which therefore reflects
		// the latest call.
		if(fileName == string.Empty){
			isLoadInlay = isInlayPath;
		} else {
			isLoadInlay = isNewestFileInInlay(fileName);
		}
		string ret=string.Empty;
		if (serverRes) {
			ret=getUrl();
		}
		else if (Application.platform == RuntimePlatform.Android) {
			if (isLoadInlay) {
				ret = "jar:file://" + Application.dataPath + "!/assets/xiyouResources";
			}else{
				ret = "file://" + Application.persistentDataPath + "/xiyouResources";
			}
		} else if (Application.platform == RuntimePlatform.WindowsPlayer) {
			if (isLoadInlay) {
				ret = "file://" + Application.dataPath + "/xiyouResources";
			}else{
				ret="file://"+getLocalResourcePath();
			}
		} else if (Application.platform == RuntimePlatform.WindowsWebPlayer) {
			ret = getUrl();
		} else if (Application.platform == RuntimePlatform.WindowsEditor) {
			if (isLoadInlay) {
				ret = "file://" + Application.dataPath + "/StreamingAssets/xiyouResources";
			}else{
				ret="file://"+getLocalResourcePath();
			}
		} else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor) {//ios
			if (isLoadInlay) {
				ret = "file://" + Application.dataPath + "/Raw/xiyouResources";
			}else{
				ret = "file://" + Application.persistentDataPath + "/xiyouResources";
			}
		}
		// On a platform that no branch matches, ret stays empty and only fileName is returned.
		return ret+fileName;
	}
	public static string ResourcesRootPath(string url=""){
		if (serverRes) {
			url=getUrl();
		}
		else if (Application.platform == RuntimePlatform.Android) {
			url=Application.persistentDataPath+"/xiyouResources";
		} else if (Application.platform == RuntimePlatform.WindowsPlayer) {
			url=getLocalResourcePath();
		} else if (Application.platform == RuntimePlatform.WindowsWebPlayer) {
			url=getUrl();
		} else if (Application.platform == RuntimePlatform.WindowsEditor) {
			url=getLocalResourcePath();
		} else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor) {//ios
			url=Application.persistentDataPath+"/xiyouResources";
		}
		return url;
	}
	
	public static bool isNewestFileInInlay(string url){//资源文件版本函数已经失效，每次都复制新的资源便可以解决问题。
	  return true;
	}
	static bool isLoadInlay=false;//是否加载新资源，在编译器上始终是加载新的

	public static string GetInlayFilePath(string path)
	{
		string ret=string.Empty;
		if (Application.platform == RuntimePlatform.Android) {
			ret = "jar:file://" + Application.dataPath + "!/assets/"+path;
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			ret = "file://" + Application.dataPath + "/Raw/"+path;
		}
		else {
			ret = "file://" + Application.dataPath + "/StreamingAssets/"+path;
		}
		return ret;
	}
	
	public static string getLocalResourcePath()//发布包的资源文件路径
	{
		// Goes up two directory levels from dataPath: D:/work/proj/Assets gives
		// D:/work/xiyouResources. If dataPath has fewer than two slashes, LastIndexOf returns -1
		// and Substring throws ArgumentOutOfRangeException.
		string path=Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/"));
		path=path.Substring(0,path.LastIndexOf("/"))+"/xiyouResources";
		return path;
	}
	
	/// <summary>
	/// 地图路径,对lighting文件对映射
	/// </summary>
	/// <returns>The path.</returns>
	/// <param name="name">Name.</param>
	public static string ModelPath(string name,string type="roles"){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return GetRealResourcesRootPath("/"+type+"/"+name+".os");
		}
		else if (Application.platform == RuntimePlatform.WindowsWebPlayer) {
			return GetRealResourcesRootPath("/"+type+"/"+name+".web");
		}
		return GetRealResourcesRootPath("/"+type+"/"+name+".ab");
	}
	/// <summary>
	/// 取得模块图集地址，图集取得，用于模块界面，图标。
	/// </summary>
	/// <returns>The module atlas path.</returns>
	/// <param name="atlasName">Atlas name.</param>
	/// <param name="spriteName">Sprite name.</param>
	public static string ModuleAtlasPath(string atlasName,string spriteName,string type="uiatlas"){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// The sprite name follows a ? after the full bundle path. For example, atlas bag and
			// sprite icon on Android give root + /uiatlas/bag.ab?icon.
			return GetRealResourcesRootPath("/"+type+"/"+atlasName+".os")+"?"+spriteName;
		}
		else if (Application.platform == RuntimePlatform.WindowsWebPlayer) {
			return GetRealResourcesRootPath("/"+type+"/"+atlasName+".web")+"?"+spriteName;
		}
		return GetRealResourcesRootPath("/"+type+"/"+atlasName+".ab")+"?"+spriteName;
	}
	
	/// <summary>
	/// 地图路径
	/// </summary>
	/// <returns>The map path.</returns>
	/// <param name="folder">Folder.</param>
	/// <param name="fileName">File name.</param>
	public static string GetMapPath(string folder,string fileName)
	{
		return GetRealResourcesRootPath("/maps/"+folder+"/"+fileName);
	}
	/// <summary>
	/// 获取音效地址
	/// </summary>
	/// <returns>The audio path.</returns>
	/// <param name="id">Identifier.</param>
	public static string GetAudioPath(string id)
	{
		// Uses the same mapping as getTypeByPlatForm: .ab in the editor and on other non-iPhone
		// platforms, .web on the web player and .os on iPhone.
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			return GetRealResourcesRootPath("/audio/"+id+".ab");
		}
		else if (Application.platform == RuntimePlatform.WindowsWebPlayer) {
			return GetRealResourcesRootPath("/audio/"+id+".web");
		}
		else if (Application.platform != RuntimePlatform.IPhonePlayer) {
			return GetRealResourcesRootPath("/audio/"+id+".ab");
		}
		return GetRealResourcesRootPath("/audio/"+id+".os");

	}
	/// <summary>
	/// 得到配置文件的地址
	/// </summary>
	/// <returns>The config path.</returns>
	/// <param name="path">Path.</param>
	public static string GetConfigPath(string path)
	{
		return GetRealResourcesRootPath("/configs/"+path);
		
	}
	public static string GetImagesPath(string path)
	{
		
		return GetRealResourcesRootPath("/images/"+path);
		
	}
	public static string GetRolesPath(string fileName)
	{
		return GetRealResourcesRootPath("/roles/"+fileName);
		
	}
	
	/// <summary>
	/// 获取MVC服务器文件地址，src根目录--最原始的资源，没有经过android和ios重新加载过的。
	/// </summary>
	/// <returns>The server file path.</returns>
	/// <param name="path">Path.</param>
	public static string GetServerFilePath(string path)
	{
		// Always uses the CDN URL, whether or not serverRes is set.
		return getUrl()+path;
	}
	
	/// <summary>
	/// 读取camera文件／
	/// </summary>
	/// <returns>The mpt path.</returns>
	/// <param name="path">Path.</param>
	public static string GetMptPath(string path)
	{
		// Passes path straight through, so a non-empty path selects the in-build root.
		return GetRealResourcesRootPath(path);
	}
	public static string getTypeByPlatForm(string name){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return name+".os";
		} 
		else if (Application.platform == RuntimePlatform.WindowsWebPlayer) {
			return name+".web";
		}
		return name+".ab";
	}
	/// <summary>
	/// 角色头像地址
	/// </summary>
	public static string GetHeadPath(int career,int gender,bool isBig)
	{
		String head=string.Empty;
		if(isBig)
		{
			head=String.Format ("_b.png", career,gender);//如果是大头
		}
		else
		{
			head=String.Format (".png", career,gender);
		}
		// Career and gender are joined as digits: career 1, gender 2 and isBig true give root +
		// /images/u12_b.png, and isBig false gives /images/u12.png.
		return GetRealResourcesRootPath("/images/u"+career.ToString()+gender.ToString()+head);
	}

	//获取NPC头像
	public static string GetNpcHead(long id){
		return GetRealResourcesRootPath("/images/icon/"+id.ToString()+".png");
	}
	
	/**获取宠物头像地址 */
	public static string GetPetHeadPath(string petID)
	{
		return GetRealResourcesRootPath("/images/icon/petIcon/"+petID+".png");
	}

}
