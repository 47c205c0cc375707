/*
 * Builds an NGUI loading bar on this GameObject from the autoUpdate atlas: a background, a
 * foreground whose width follows a percentage, and a label beneath. The atlas is loaded here too
 * and stored in MyUISettingsC.atlasAutoUpdate. Until it exists, createChildren is polled every
 * 0.01 seconds. Text and depth given before the widgets exist are kept and applied when they are
 * built.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class LoadProgressBarC : MonoBehaviour
{
    /// <summary>
    /// Holds label text set before the label widget exists.
    /// </summary>
    private Dictionary<string, object> obj = new Dictionary<string, object>();

    public UISlicedSprite bg;

    protected UISlicedSprite fg;

    protected UISprite bgSp;

    protected UISprite tipBg;

    private UISprite leftIcon;

    private UISprite rightIcon;

    protected UILabel label;

    private UIPanel maskpl;

    private int _depth;

    private int _value = 0;

    /// <summary>
    /// Foreground width in pixels at 100%; also the label's final width.
    /// </summary>
    private int _max = 595;

    private int loadMaxCount = 5;

    private void Start()
    {
        // The atlas is reloaded even when already set, and it replaces the shared reference once
        // it arrives.
        StartCoroutine("loadAtlas", "autoUpdate");
        if (!obj.ContainsKey("label"))
        {
            obj["label"] = string.Empty;
        }
        if (MyUISettingsC.atlasAutoUpdate == null)
        {
            InvokeRepeating("createChildren", 0.01f, 0.01f);
        }
        else
        {
            createChildren();
        }
    }

    private IEnumerator loadAtlas(string name)
    {
        string url = UrlManagerC.ResourcesRootPath(string.Empty) + "/uiatlas/" + UrlManagerC.getTypeByPlatForm(name);
        // The web player and the editor read the atlas from the server; other platforms prefer a
        // saved copy, then the packaged one.
        if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            url = UrlManagerC.GetServerFilePath("/uiatlas/" + UrlManagerC.getTypeByPlatForm(name));
        }
        else if (!File.Exists(url))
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
        if (download.error == null)
        {
            MyUISettingsC.atlasAutoUpdate = download.assetBundle.Load("autoUpdate", typeof(UIAtlas)) as UIAtlas;
            download.assetBundle.Unload(false);
        }
        else if (--loadMaxCount > 0)
        {
            // The pre-decrement allows five attempts in total: the counter reaches 4, 3, 2 and 1
            // with a retry each, and 0 stops.
            StartCoroutine("loadAtlas", "autoUpdate");
        }
    }

    protected void createChildren()
    {
        if (MyUISettingsC.atlasAutoUpdate == null)
        {
            return;
        }
        // Stops the 0.01-second polling so the widgets are built only once.
        CancelInvoke();
        transform.localScale = Vector3.one;
        GameObject go = gameObject;
        bg = NGUITools.AddWidget<UISlicedSprite>(go);
        bg.name = "Background";
        bg.pivot = UIWidget.Pivot.Left;
        bg.atlas = MyUISettingsC.atlasAutoUpdate;
        bg.spriteName = "progressBar_bg";
        bg.transform.localPosition = Vector3.zero;
        bg.transform.localScale = Vector3.one;
        bg.SetDimensions(741, 42);
        fg = NGUITools.AddWidget<UISlicedSprite>(go);
        fg.name = "Foreground";
        fg.pivot = UIWidget.Pivot.Left;
        fg.atlas = MyUISettingsC.atlasAutoUpdate;
        fg.spriteName = "progressBar_fg";
        fg.transform.localPosition = new Vector3(33f, 6f, 0f);
        fg.transform.localScale = Vector3.one;
        fg.SetDimensions(30, 20);
        label = NGUITools.AddWidget<UILabel>(go);
        label.fontSize = 24;
        label.bitmapFont = MyUISettingsC.font;
        label.pivot = UIWidget.Pivot.Center;
        label.text = obj["label"].ToString();
        label.transform.localScale = Vector3.one;
        label.transform.localPosition = new Vector3(370f, -35f, -1f);

        label.width = 400;
        // SetDimensions overrides the width set just above, leaving the label 595 wide.
        label.SetDimensions(_max, 40);
        // Falls back to MyUISettingsC.assetFont when no bitmap font is available.
        if (label.bitmapFont == null)
        {
            label.fontSize = 25;
            label.bitmapFont = MyUISettingsC.assetFont;
        }
        setDepth(_depth);
    }

    public void setText(string value)
    {
        if (label != null)
        {
            label.text = value;
        }
        else
        {
            obj["label"] = value;
        }
    }

    public void setLocation(float x, float y)
    {
        gameObject.transform.localPosition = new Vector3(x, y, 0f);
    }

    /// <summary>
    /// Stacks the widgets upward from d: background, foreground, tip background, label, mask panel.
    /// </summary>
    public void setDepth(int d)
    {
        _depth = d;
        if (bg != null)
        {
            bg.depth = _depth;
        }
        if (fg != null)
        {
            fg.depth = (_depth + 1);
        }
        if (tipBg != null)
        {
            tipBg.depth = (_depth + 2);
        }
        if (label != null)
        {
            label.depth = (_depth + 3);
        }
        if (maskpl != null)
        {
            maskpl.depth = (_depth + 4);
        }
    }

    public void setValue(int value)
    {
        // Maps 0–100 onto _max with integer math; 50 gives 595 * 50 / 100 = 297. The foreground
        // never shrinks below 30 pixels, its starting width.
        _value = _max * value / 100;
        if (fg)
        {
            fg.SetDimensions(Math.Max(30, _value), 20);
        }
    }

    public void dispose()
    {
        // Clearing the shared atlas affects every other user of MyUISettingsC.atlasAutoUpdate.
        StopCoroutine("loadAtlas");
        MyUISettingsC.atlasAutoUpdate = null;
    }
}
