/*
 * Loads four UI atlas bundles one after another into MyUISettingsC fields and skips any that are
 * already set. The constructor's list fixes the order. Each loadAtlas call removes the list head
 * and starts the next load, so the list empties as the chain completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadResourceC : MonoBehaviour
{
    private List<string> lst;

    private static Dictionary<string, int> at;

    public LoadResourceC()
    {
        lst = new List<string>();
        lst.Add("iconantlas3");
        lst.Add("number");
        lst.Add("iconantlas1");
        lst.Add("iconantlas2");
    }

    private void Start()
    {
        // The whole chain is skipped when the first atlas, iconantlas3, is already present.
        if (MyUISettingsC.atlas3 == null)
        {
            StartCoroutine(loadAtlas(this.lst[0]));
        }
    }

    private IEnumerator loadAtlas(string name)
    {
        if (getObject(name) != null)
        {
            this.lst.RemoveAt(0);
            if (this.lst.Count > 0)
            {
                StartCoroutine(this.loadAtlas(this.lst[0]));
            }
            yield break;
        }
        string url = UrlManagerC.ModelPath(name, "uiatlas");
        // With serverRes the server atlas path is used, with every "?" removed.
        if (UrlManagerC.serverRes)
        {
            url = UrlManagerC.ModuleAtlasPath(name, string.Empty, "uiatlas").Replace("?", string.Empty);
        }
        WWW download = new WWW(url);
        download.threadPriority = ThreadPriority.High;
        yield return download;
        // Each name fills one field; a missing bundle leaves the field null and the chain still
        // moves on.
        if (name == "number")
        {
            MyUISettingsC.number = download.assetBundle?.Load("number", typeof(UIAtlas)) as UIAtlas;
        }
        if (name == "iconantlas1")
        {
            MyUISettingsC.atlas = download.assetBundle?.Load("iconantlas1", typeof(UIAtlas)) as UIAtlas;
        }
        if (name == "iconantlas2")
        {
            MyUISettingsC.atlas2 = download.assetBundle?.Load("iconantlas2", typeof(UIAtlas)) as UIAtlas;
        }
        if (name == "iconantlas3")
        {
            MyUISettingsC.atlas3 = download.assetBundle?.Load("iconantlas3", typeof(UIAtlas)) as UIAtlas;
        }
        download.assetBundle?.Unload(false);
        this.lst.RemoveAt(0);
        if (this.lst.Count > 0)
        {
            StartCoroutine(this.loadAtlas(this.lst[0]));
        }
    }

    /// <summary>
    /// Returns the stored object for a name, or null for unknown names, so loadAtlas can skip
    /// atlases that are already loaded.
    /// </summary>
    private UnityEngine.Object getObject(string name)
    {
        switch (name)
        {
            case "font":
                return MyUISettingsC.font;
            case "number":
                return MyUISettingsC.number;
            case "iconantlas1":
                return MyUISettingsC.atlas;
            case "iconantlas2":
                return MyUISettingsC.atlas2;
            case "iconantlas3":
                return MyUISettingsC.atlas3;
        }
        return null;
    }
}
