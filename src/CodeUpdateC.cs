/*
 * Runs the startup code-update sequence. It reads SDK and channel settings and picks a server root
 * path for the channel. On Android or the Windows editor it then compares three versions
 * (packaged, last saved locally, server) to decide whether to download two asset bundles that hold
 * assemblies. It finally loads both assemblies and hands control to SDKLogoDLL. Each step is a
 * coroutine that starts the next, so one WWW request runs at a time. Update enforces per-step
 * timeouts against the shared loadFileTime and drives the download progress. Retry counters bound
 * each step.
 */
using System.Reflection;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class CodeUpdateC : MonoBehaviour
{
    /// <summary>
    /// Timeouts are seconds of real time since a step set loadFileTime; Update checks each one only
    /// while that step's WWW field is non-null.
    /// </summary>
    public const float INLAY_VERSION_TIMEOUT = 2.5f;

    public const float SERVER_VERSION_TIMEOUT = 2f;

    public const float LOCAL_VERSION_TIMEOUT = 3f;

    public const float DLL_TIMEOUT = 60f;

    public const float LOCAL_DLL_TIMEOUT = 6f;

    /// <summary>
    /// All three versions start at 0. The packaged one comes from the second line of
    /// unPackageVersion.txt, the server one from the third line of version_android.txt, and the
    /// saved local one from codeVersion.txt.
    /// </summary>
    private long dllServerVersion;

    private long dllLocalVersion;

    private long dllLocalInlayVersion;

    /// <summary>
    /// Folder prefix for loadLocalDll and the download writer; each of them reassigns it before
    /// use.
    /// </summary>
    private string dll_local_url = string.Empty;

    private string serverVersionPath = string.Empty;

    private string localVersionFile = string.Empty;

    private const string MESSAGE_PROTOBUF = "message_protobuf.unity3d";

    private const string WORK = "work.unity3d";

    private const string RES_PATH = "/res_path.txt";

    /// <summary>
    /// Raw text of res_path.txt; it stays null when that request fails, and Start and
    /// ReceiveChannelID test this before running the channel mapping.
    /// </summary>
    private string resPathData;

    private string packageUrl = string.Empty;

    private WWW loadInlayVersionWww;

    /// <summary>
    /// Retry budgets, one per step; reStart restores every budget to these starting values.
    /// </summary>
    private int loadInlayVersionMaxCount = 5;

    /// <summary>
    /// Start time of whichever step is running, shared by all loaders; this works because the steps
    /// run strictly one after another.
    /// </summary>
    private float loadFileTime;

    private WWW localDllWww;

    private int loadLocalDllMaxcount = 5;

    private int loadServerVersionMaxCount = 8;

    private WWW loadServerVersionWww;

    private WWW dllLocalVersionWww;

    private int loadLocalVersionMaxCount = 5;

    private int loadDllMaxCount = 5;

    /// <summary>
    /// Bundle being loaded or downloaded; Update's progress text reads it, and retries and the
    /// update dialog use it to resume the same file.
    /// </summary>
    private string currentFileName = string.Empty;

    /// <summary>
    /// Download progress in quarters: 0 before, 3 once the protobuf bundle is saved, 4 once the
    /// work bundle is saved; 4 tells Update the download is complete.
    /// </summary>
    private int loadServerFileIndex;

    /// <summary>
    /// Set when a server download begins; gates Update's progress and completion handling.
    /// </summary>
    private bool loadDllBegin;

    private WWW dllwww = null;

    private int currentValue;

    private int tempMsgValue;

    private IEnumerator Start()
    {
        string sdkconfigPath = UrlManagerC.GetInlayFilePath("sdkConfig.txt");
        var www = new WWW(sdkconfigPath);
        yield return www;
        // If sdkConfig fails to load, SdkConfig keeps its previous value and SDK init still runs.
        if (www.isDone && www.error == null)
        {
            ServerConfigC.SdkConfig = www.text;
        }        
        SDKPlatformC.Init();


        SceneData.center_server = "center.game.example";
        SceneData.cdn_server = "cdn.game.example";
        SceneData.upload_server = "head.game.example";

        DebugManager.EnableLog = false;
        string txtUrl = UrlManagerC.GetServerFilePath(RES_PATH);

        www = new WWW(txtUrl);
        yield return www;
        if (www.isDone && www.error == null)
        {
            resPathData = www.text;
            // GetResPath needs the channel ID; if it has not arrived yet, ReceiveChannelID applies
            // the mapping later.
            if (SDKPlatformC.ChannelID != null) {
                GetResPath();
            }   
        }

        // 易接渠道号未到时，由ReceiveChannelID继续
        if (SDKPlatformC.CUR_PLATFORM != SDKPlatformCType.yijie || resPathData == null || SDKPlatformC.ChannelID != null)
        {
            // If res_path.txt failed, Next runs here on every platform, because ReceiveChannelID
            // only continues when resPathData is set.
            Next();
        }
    }

    /// <summary>
    /// Expects two space-separated tokens. The first becomes ServerConfigC.channel, the second the
    /// ChannelID and, parsed as an int, the market. For example "abc 1001" gives channel "abc",
    /// ChannelID "1001" and market 1001.
    /// </summary>
    public void ReceiveChannelID(string channelInfo)
    {
        string[] infos = channelInfo.Split(' ');
        SDKPlatformC.ChannelID = infos[1];
        ServerConfigC.channel = infos[0];
        ServerConfigC.market = int.Parse(SDKPlatformC.ChannelID);
        // If res_path.txt has not loaded yet, Start calls Next itself when it finishes, since
        // ChannelID is now set.
        if (resPathData != null) {
            GetResPath();
            Next();
        }   
    }

    /// <summary>
    /// Each line is "channelId,path" or "channelId,path,version". For the matching channel, a
    /// two-field line applies only while serverRootPath is empty, and a three-field line only when
    /// its version equals SDKPlatformC.version. A path of "0" is never applied. Example with
    /// version "2.0" and an empty root: "1001,cdnA" sets "/cdnA", then "1001,cdnB,2.0" sets
    /// "/cdnB".
    /// </summary>
    private void GetResPath() {
        string[] resStr = resPathData.Split('\n');
        for (var i = 0; i < resStr.Length; ++i)
        {
            var line = resStr[i];
            if (line != null)
            {
                string[] resStrs = line.Split(',');
                switch (resStrs.Length) {
                    case 2:
                    case 3:
                        if (SDKPlatformC.ChannelID == resStrs[0]) {
                            if ((resStrs.Length == 2 ? String.IsNullOrEmpty(UrlManagerC.serverRootPath) : resStrs[2] == SDKPlatformC.version) && resStrs[1] != "0") {
                                UrlManagerC.serverRootPath = "/" + resStrs[1];
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }

    private void Next()
    {
        // With serverRes set, no version check runs at all.
        if (UrlManagerC.serverRes)
        {
            gotoAutoUpdate();
        }
        else if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
        {
            // Only these two platforms run the version check; any other platform goes straight to
            // SDKLogoDLL.
            dll_local_url = UrlManagerC.ResourcesRootPath(string.Empty) + "/";
            localVersionFile = UrlManagerC.ResourcesRootPath(string.Empty) + "/codeVersion.txt";
            packageUrl = UrlManagerC.GetInlayFilePath("unPackageVersion.txt");
            serverVersionPath = UrlManagerC.GetServerFilePath("/version_android.txt");
            Debug.Log(serverVersionPath);
            LoadingScreenC.getInstance().show(LoadingScreenC.CODE_UPDATE, 100);
            LoadingScreenC.getInstance().setPrgress("正在检查程序更新", 0);
            // The resources folder must exist before saveVersion or the downloader write into it.
            if (!Directory.Exists(UrlManagerC.ResourcesRootPath(string.Empty)))
            {
                Directory.CreateDirectory(UrlManagerC.ResourcesRootPath(string.Empty));
            }
            // The update screen's atlas loads first; on success loadAtlas calls delayLoad, which
            // starts the version chain.
            StartCoroutine(loadAtlas("autoUpdate"));
        }
        else
        {
            gotoAutoUpdate();
            return;
        }
    }

    private IEnumerator loadAtlas(string name)
    {
        string url = UrlManagerC.ResourcesRootPath(string.Empty) + "/uiatlas/" + UrlManagerC.getTypeByPlatForm(name);
        // Prefers an atlas already saved under the resources folder and falls back to the packaged
        // copy.
        if (!File.Exists(url))
        {
            url = UrlManagerC.GetInlayFilePath("xiyouResources/uiatlas/" + UrlManagerC.getTypeByPlatForm(name));
        }
        else
        {
            url = "file://" + url;
        }
        WWW download = new WWW(url);
        download.threadPriority = ThreadPriority.High;
        yield return download;
        if (download.error == null && download.isDone)
        {
            MyUISettingsC.atlasAutoUpdate = download.assetBundle.Load(name, typeof(UIAtlas)) as UIAtlas;
            // Unload(false) frees the bundle but keeps the loaded atlas usable.
            download.assetBundle.Unload(false);
            delayLoad();
        }
        else if (download != null && download.error != null)
        {
            // Errors retry without a counter, so this step repeats until it succeeds.
            StartCoroutine(loadAtlas(name));
        }
    }

    public void ClickQuitGame()
    {
        Application.Quit();
    }

    public void ClickDoNothing()
    {
    }

    private void delayLoad()
    {
        StartCoroutine("loadInlayVersion");
    }

    private void loadServerVersion()
    {
        StartCoroutine("loadServerVersionScript");
    }

    private IEnumerator loadInlayVersion()
    {
        Debug.Log("loadInlayVersion");
        loadFileTime = Time.realtimeSinceStartup;
        loadInlayVersionWww = new WWW(packageUrl);
        loadInlayVersionWww.threadPriority = ThreadPriority.High;
        yield return loadInlayVersionWww;
        if (loadInlayVersionWww.isDone && loadInlayVersionWww.error == null)
        {
            // Only the second line is used, read as key=value; for example "code=110" gives
            // dllLocalInlayVersion 110. A one-line file skips the server check and loads the local
            // assemblies directly.
            string[] config = loadInlayVersionWww.text.Split('\n');
            loadInlayVersionWww.Dispose();
            // Nulling the field ends Update's 2.5-second timeout watch for this step.
            loadInlayVersionWww = null;
            string line = string.Empty;
            if (config.Length > 1)
            {
                line = config[1];
                int index = line.IndexOf("=");
                if (index >= 0)
                {
                    dllLocalInlayVersion = long.Parse(line.Substring(index + 1));
                    loadServerVersion();
                }
            }
            else
            {
                gotoNextScene();
            }
        }
        else if (loadInlayVersionWww != null && loadInlayVersionWww.error != null)
        {
            // After five failed attempts the packaged version stays 0 and the local assemblies
            // load anyway.
            loadInlayVersionWww = null;
            loadInlayVersionMaxCount--;
            if (loadInlayVersionMaxCount <= 0)
            {
                gotoNextScene();
            }
            else
            {
                StartCoroutine("loadInlayVersion");
            }
        }
    }

    private void gotoAutoUpdate()
    {
        Debug.Log("autoUpdate");
        // Closes the loading screen and passes control to an SDKLogoDLL component added to this
        // same GameObject.
        LoadingScreenC.getInstance().dispose();
        gameObject.AddComponent<SDKLogoDLL>();
    }

    private void gotoNextScene()
    {
        // Loading always starts with the protobuf bundle; loadLocalDll chains to work.unity3d
        // after it.
        StartCoroutine("loadLocalDll", MESSAGE_PROTOBUF);
    }

    private IEnumerator loadLocalDll(string fileName)
    {
        // Downloaded bundles are used only when the saved version is newer than the packaged one
        // and both files exist, so one bundle is never taken from downloads while the other is
        // missing. Example: saved 120, packaged 110, both files present gives the resources
        // folder; saved 110 gives the package folder.
        if (dllLocalVersion > dllLocalInlayVersion)
        {
            dll_local_url = UrlManagerC.ResourcesRootPath(string.Empty) + "/";
            if (File.Exists(dll_local_url + MESSAGE_PROTOBUF) && File.Exists(dll_local_url + WORK))
            {
                dll_local_url = "file://" + UrlManagerC.ResourcesRootPath(string.Empty) + "/";
            }
            else
            {
                dll_local_url = UrlManagerC.GetInlayFilePath("xiyouResources/");
            }
        }
        else
        {
            dll_local_url = UrlManagerC.GetInlayFilePath("xiyouResources/");
        }
        Debug.Log("loadLocalDll=" + dll_local_url + fileName);
        loadFileTime = Time.realtimeSinceStartup;
        currentFileName = fileName;
        localDllWww = new WWW(dll_local_url + fileName);
        localDllWww.threadPriority = ThreadPriority.High;
        yield return localDllWww;
        if (localDllWww.isDone && localDllWww.error == null)
        {
            // The bundle holds a TextAsset named after the file minus ".unity3d" (for example
            // "work"), and its bytes are the assembly image.
            TextAsset asset = localDllWww.assetBundle.Load(fileName.Replace(".unity3d", string.Empty), typeof(TextAsset)) as TextAsset;
            if (fileName == MESSAGE_PROTOBUF)
            {
                SceneData.protoBuff3 = Assembly.Load(asset.bytes);
                loadLocalDllMaxcount = 5;
                // StopCoroutine by name halts any other instance started under this name, so only
                // the new work.unity3d load stays active.
                StopCoroutine("loadLocalDll");
                loadFileTime = Time.realtimeSinceStartup;
                localDllWww.assetBundle.Unload(false);
                localDllWww.Dispose();
                localDllWww = null;
                StartCoroutine("loadLocalDll", WORK);
                LoadingScreenC.getInstance().setPrgress(string.Format("正在加载{0}%", 75), 75);
            }
            else if (fileName == WORK)
            {
                SceneData.assembly = Assembly.Load(asset.bytes);
                localDllWww.assetBundle.Unload(false);
                localDllWww.Dispose();
                localDllWww = null;
                LoadingScreenC.getInstance().setPrgress(string.Format("正在加载{0}%", 100), 100);
                Invoke("gotoAutoUpdate", 0.5f);
            }
        }
        else if (localDllWww != null && localDllWww.error != null)
        {
            // Nulling the field keeps Update's six-second timeout from counting this same failure
            // again.
            localDllWww = null;
            loadLocalDllMaxcount--;
            if (loadLocalDllMaxcount <= 0)
            {
                // After five failed attempts the whole chain restarts from reading the packaged
                // version.
                reStart();
            }
            else
            {
                StopCoroutine("loadLocalDll");
                StartCoroutine("loadLocalDll", fileName);
            }
        }
    }

    /// <summary>
    /// Resets every retry budget and, half a second later, reruns the chain from loadInlayVersion.
    /// </summary>
    private void reStart()
    {
        dll_local_url = UrlManagerC.ResourcesRootPath(string.Empty) + "/";
        loadLocalDllMaxcount = 5;
        loadInlayVersionMaxCount = 5;
        loadServerVersionMaxCount = 8;
        loadDllMaxCount = 5;
        loadLocalVersionMaxCount = 5;
        Invoke("delayLoad", 0.5f);
    }

    private IEnumerator loadServerVersionScript()
    {
        Debug.Log("loadServerVersionScript");
        loadFileTime = Time.realtimeSinceStartup;
        loadServerVersionWww = new WWW(serverVersionPath + UrlManagerC.getNewTime());
        loadServerVersionWww.threadPriority = ThreadPriority.High;
        yield return loadServerVersionWww;
        if (loadServerVersionWww.isDone && loadServerVersionWww.error == null)
        {
            string[] config = loadServerVersionWww.text.Split('\n');
            loadServerVersionWww.Dispose();
            loadServerVersionWww = null;
            // The server version is the third line, read as key=value; for example "dll=120" gives
            // 120. Every outcome, including a missing or malformed line, goes on to
            // loadLocalDllVersion. It then compares against whatever dllServerVersion already
            // held, which is 0 at first.
            if (config.Length > 2)
            {
                string line = config[2];
                config = line.Split('=');
                if (config.Length >= 2)
                {
                    dllServerVersion = long.Parse(config[1]);
                    loadLocalDllVersion();
                }
                else
                {
                    loadLocalDllVersion();
                }
            }
            else
            {
                loadLocalDllVersion();
            }
        }
        else if (loadServerVersionWww != null && loadServerVersionWww.error != null)
        {
            loadServerVersionWww = null;
            loadServerVersionMaxCount--;
            if (loadServerVersionMaxCount <= 0)
            {
                // After eight failures the budget resets, and the dialog's reconnect button runs
                // this step again.
                loadServerVersionMaxCount = 8;
                StopCoroutine("loadServerVersionScript");
                TipDialogC.Show("您的网络不给力，点击【重连】\n继续连接游戏", loadServerVersion, null, "重连", "取消", 0, 0);
            }
            else
            {
                StopCoroutine("loadServerVersionScript");
                StartCoroutine("loadServerVersionScript");
            }
        }
    }

    /// <summary>
    /// Without codeVersion.txt, only the packaged version is compared with the server's. With the
    /// file, loadDllScript reads it and checkVersion compares all three.
    /// </summary>
    private void loadLocalDllVersion()
    {
        Debug.Log("loadLocalDllVersion");
        if (File.Exists(localVersionFile))
        {
            StartCoroutine("loadDllScript");
        }
        else if (dllLocalInlayVersion < dllServerVersion)
        {
            loadDllBegin = true;
            currentFileName = MESSAGE_PROTOBUF;
            toLoadServerDll();
        }
        else
        {
            saveVersion();
            gotoNextScene();
        }
    }

    private void saveVersion()
    {
        // Writes the largest of the three versions, so later starts treat it as installed.
        // Example: server 120, saved 100, packaged 110 writes 120. FileMode.Create truncates an
        // existing file in either branch.
        FileStream stream = null;
        if (!File.Exists(localVersionFile))
        {
            stream = new FileStream(localVersionFile, FileMode.Create);
        }
        else
        {
            stream = new FileStream(localVersionFile, FileMode.Create, FileAccess.Write);
        }
        StreamWriter sw = new StreamWriter(stream);
        long maxValue = dllServerVersion >= dllLocalVersion ? dllServerVersion : dllLocalVersion;
        long curMaxValue = maxValue >= dllLocalInlayVersion ? maxValue : dllLocalInlayVersion;
        sw.Write(curMaxValue);
        sw.Close();
        stream.Close();
    }

    private IEnumerator loadDllScript()
    {
        Debug.Log("loadDllScript");
        loadFileTime = Time.realtimeSinceStartup;
        dllLocalVersionWww = new WWW("file://" + localVersionFile);
        dllLocalVersionWww.threadPriority = ThreadPriority.High;
        yield return dllLocalVersionWww;
        if (dllLocalVersionWww.isDone && dllLocalVersionWww.error == null)
        {
            // The file holds only the number that saveVersion wrote; any other text makes
            // long.Parse throw.
            dllLocalVersion = long.Parse(dllLocalVersionWww.text);
            dllLocalVersionWww = null;
            checkVersion();
        }
        else if (dllLocalVersionWww != null && dllLocalVersionWww.error != null)
        {
            dllLocalVersionWww = null;
            loadLocalVersionMaxCount--;
            // After five failed reads the local assemblies load without any version comparison.
            if (loadLocalVersionMaxCount <= 0)
            {
                gotoNextScene();
            }
            else
            {
                StopCoroutine("loadDllScript");
                StartCoroutine("loadDllScript");
            }
        }
    }

    private void checkVersion()
    {
        // Downloads only when the server is newer than both the saved and the packaged versions.
        // Example: saved 100, packaged 110, server 120 downloads; server 110 does not, since 110 <
        // 110 is false.
        if (dllLocalVersion < dllServerVersion && dllLocalInlayVersion < dllServerVersion)
        {
            loadDllBegin = true;
            currentFileName = MESSAGE_PROTOBUF;
            toLoadServerDll();
        }
        else
        {
            saveVersion();
            gotoNextScene();
        }
    }

    private void toLoadServerDll()
    {
        // Starts from currentFileName, so the dialog's update button resumes the file that failed
        // rather than both files.
        StartCoroutine("loadServerDllToLocalScript", currentFileName);
    }

    private IEnumerator loadServerDllToLocalScript(string fileName)
    {
        Debug.Log("loadServerDllToLocalScript:" + fileName);
        loadFileTime = Time.realtimeSinceStartup;
        currentFileName = fileName;
        dllwww = new WWW(UrlManagerC.GetServerFilePath("/" + fileName) + UrlManagerC.getNewTime());
        dllwww.threadPriority = ThreadPriority.High;
        yield return dllwww;
        // A successful but empty response matches neither branch; dllwww stays set, so Update's
        // 60-second timeout retries it.
        if (dllwww.isDone && dllwww.error == null && dllwww.bytes.Length > 0)
        {
            dll_local_url = UrlManagerC.ResourcesRootPath(string.Empty) + "/";
            if (File.Exists(dll_local_url + fileName))
            {
                File.Delete(dll_local_url + fileName);
            }

            dll_local_url = dll_local_url.Replace("file://", string.Empty);
            File.WriteAllBytes(dll_local_url + fileName, dllwww.bytes);
            dllwww.Dispose();
            dllwww = null;
            if (fileName == MESSAGE_PROTOBUF)
            {
                loadDllMaxCount = 5;
                StopCoroutine("loadServerDllToLocalScript");
                loadFileTime = Time.realtimeSinceStartup;
                // A value of 3 out of 4 makes Update show 75% once the first bundle is saved.
                loadServerFileIndex = 3;
                StartCoroutine("loadServerDllToLocalScript", WORK);
            }
            else if (fileName == WORK)
            {
                // Reaching 4 signals completion; on its next frame Update saves the version and
                // loads the assemblies.
                loadServerFileIndex = 4;
            }
        }
        else if (dllwww != null && dllwww.error != null)
        {
            loadDllMaxCount--;
            if (loadDllMaxCount <= 0)
            {
                loadDllMaxCount = 5;
                StopCoroutine("loadServerDllToLocalScript");
                TipDialogC.Show("您的网络不给力，点击【更新】\n继续更新游戏", toLoadServerDll, null, "更新", "取消", 0, 0);
            }
            else
            {
                StopCoroutine("loadServerDllToLocalScript");
                StartCoroutine("loadServerDllToLocalScript", fileName);
            }
        }
    }

    private void FixedUpdate()
    {
        // Escape opens a quit confirmation whose cancel button does nothing.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TipDialogC.Show("确定要退出游戏吗？", ClickQuitGame, ClickDoNothing, "确定", "取消", 0, 0);
        }
    }

    private void Update()
    {
        if (loadDllBegin)
        {
            // The float cast avoids integer division: 3 / 4 as ints gives 0, while 3f / 4 * 100
            // gives 75.
            currentValue = (int)(((float)loadServerFileIndex / 4) * 100);
            LoadingScreenC.getInstance().setPrgress(string.Format("正在更新程序{0}%", currentValue), currentValue);
            if (loadServerFileIndex >= 4)
            {
                // Taking the server version lets loadLocalDll's saved-versus-packaged check pick
                // the bundles just written; a server version of 0 leaves the saved value as it
                // was.
                if (dllServerVersion != 0)
                {
                    dllLocalVersion = dllServerVersion;
                }
                loadDllBegin = false;
                saveVersion();
                gotoNextScene();
                return;
            }
            // While a download runs, its own percentage replaces the overall one set above in the
            // same frame.
            if (dllwww != null)
            {
                if (currentFileName == MESSAGE_PROTOBUF)
                {
                    tempMsgValue = (int)(dllwww.progress * 100);
                    LoadingScreenC.getInstance().setPrgress(string.Format("正在下载通信协议{0}%", tempMsgValue), tempMsgValue);
                }
                else if (currentFileName == WORK)
                {
                    tempMsgValue = (int)(dllwww.progress * 100);
                    LoadingScreenC.getInstance().setPrgress(string.Format("正在下载程序{0}%", tempMsgValue), tempMsgValue);
                }
                // Each 60-second timeout uses one attempt from the same budget as download errors.
                // On exhaustion the request is dropped and the update dialog resumes the current
                // file.
                if ((Time.realtimeSinceStartup - loadFileTime > DLL_TIMEOUT) && loadServerFileIndex < 4)
                {
                    Debug.Log("load DLL error:" + loadServerFileIndex);
                    loadDllMaxCount--;
                    if (loadDllMaxCount <= 0)
                    {
                        dllwww.Dispose();
                        dllwww = null;
                        loadDllMaxCount = 5;
                        StopCoroutine("loadServerDllToLocalScript");
                        TipDialogC.Show("您的网络不给力，点击【更新】\n继续更新游戏", toLoadServerDll, null, "更新", "取消", 0, 0);
                    }
                    else
                    {
                        dllwww.Dispose();
                        dllwww = null;
                        StopCoroutine("loadServerDllToLocalScript");
                        StartCoroutine("loadServerDllToLocalScript", currentFileName);
                    }
                }
            }
        }
        // The checks below follow one pattern: a non-null WWW field means its step is in flight,
        // and passing that step's timeout counts as one failed attempt.
        if (loadInlayVersionWww != null && Time.realtimeSinceStartup - loadFileTime > INLAY_VERSION_TIMEOUT)
        {
            Debug.Log("load inlay version error!");
            loadInlayVersionMaxCount--;
            if (loadInlayVersionMaxCount <= 0)
            {
                loadInlayVersionWww.Dispose();
                loadInlayVersionWww = null;
                gotoNextScene();
            }
            else
            {
                loadInlayVersionWww.Dispose();
                loadInlayVersionWww = null;
                StopCoroutine("loadInlayVersion");
                StartCoroutine("loadInlayVersion");
            }
        }
        if (loadServerVersionWww != null && Time.realtimeSinceStartup - loadFileTime > SERVER_VERSION_TIMEOUT)
        {
            Debug.Log("load server version error!");
            loadServerVersionMaxCount--;
            if (loadServerVersionMaxCount <= 0)
            {
                loadServerVersionWww.Dispose();
                loadServerVersionWww = null;
                loadServerVersionMaxCount = 8;
                StopCoroutine("loadServerVersionScript");
                TipDialogC.Show("您的网络不给力，点击【重连】\n继续连接游戏", loadServerVersion, null, "重连", "取消", 0, 0);
            }
            else
            {
                loadServerVersionWww.Dispose();
                loadServerVersionWww = null;
                StopCoroutine("loadServerVersionScript");
                StartCoroutine("loadServerVersionScript");
            }
        }
        if (dllLocalVersionWww != null && Time.realtimeSinceStartup - loadFileTime > LOCAL_VERSION_TIMEOUT)
        {
            Debug.Log("load local version error!");
            loadLocalVersionMaxCount--;
            if (loadLocalVersionMaxCount <= 0)
            {
                dllLocalVersionWww.Dispose();
                dllLocalVersionWww = null;
                gotoNextScene();
            }
            else
            {
                dllLocalVersionWww.Dispose();
                dllLocalVersionWww = null;
                StopCoroutine("loadDllScript");
                StartCoroutine("loadDllScript");
            }
        }
        // Here the request is disposed before the budget check; running out restarts the whole
        // chain, the same as a load error.
        if (localDllWww != null && Time.realtimeSinceStartup - loadFileTime > LOCAL_DLL_TIMEOUT)
        {
            Debug.Log("load local dll error:" + currentFileName);
            loadLocalDllMaxcount--;
            localDllWww.Dispose();
            localDllWww = null;
            if (loadLocalDllMaxcount <= 0)
            {
                reStart();
            }
            else
            {
                StopCoroutine("loadLocalDll");
                StartCoroutine("loadLocalDll", currentFileName);
            }
        }
    }
}
