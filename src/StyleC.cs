/*
 * Builds a static table, once and on demand, that maps a style group and a property key to a
 * string, mostly sprite names for buttons, tabs, checkboxes, progress bars and inputs. init fills
 * the table, and push stores each entry under a combined key from getKey, which joins the name, a
 * dot and the key through StringProfile. getValue builds the same combined key for reads, so
 * writes and reads must both go through getKey to match. Reads call init when the table is
 * missing, so callers need no setup step.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
/// <summary>
/// 样式
/// 暂时为字符代替，用户替换样式
/// </summary>
public class StyleC {
	/// <summary>
	/// Null until init runs, and the null checks in init, push and getValue all hang on it. init
	/// assigns it before its first push, so push never re-enters init.
	/// </summary>
	private static Dictionary<string,string> dicCss;
	public StyleC () {
	}
	/// <summary>
	/// Separator between group name and property key, so Button and upSkin become the single key
	/// Button.upSkin. Changing it changes every stored and looked-up key together, since both sides
	/// use getKey.
	/// </summary>
	private static string FIX_CLONE="."; 
	public static void init(){
		// Returns at once once the table exists, so later calls keep the first contents. Each
		// group/property pair may appear only once below: Dictionary.Add throws ArgumentException
		// on a duplicate key, and that would leave the table part-filled with dicCss already
		// non-null.
		if(dicCss!=null){
			return;
		}
		dicCss=new Dictionary<string,string>();
		push("Button","upSkin","Button_defaultImage");
		push("Button","downSkin","Button_pressedImage");
		push("Button","disabledSkin","Button_disabledImage");
		push("Button","overSkin","Button_defaultImage");
		push("Button","selectedUpSkin","Button_pressedImage");
		
		
		
		push("TabButton","tabUpSkin","tab_normal");
		push("TabButton","tabDownSkin","tab_selected");
		
		
		push("Button_login","upSkin","btnBlue_bg");
		push("Button_login","downSkin","btnGreen_bg");
		push("Button_login","disabledSkin","btnGreen_bg");
		push("Button_login","overSkin","btnGreen_bg");
		push("Button_login","selectedUpSkin","btnGreen_bg");
		
		push("Button_red","upSkin","button_bg_red");
		push("Button_red","downSkin","button_bg_red");
		push("Button_red","disabledSkin","button_bg_red");
		push("Button_red","overSkin","button_bg_red");
		push("Button_red","selectedUpSkin","button_bg_red");
		
		push("ButtonSwitch", "upSkin", "buttonListNormal");
		push("ButtonSwitch", "downSkin", "buttonListNormal");
		push("ButtonSwitch", "selectedUpSkin", "buttonListSelected");
		push("ButtonSwitch", "disabledSkin", "buttonListNormal");
		push("ButtonSwitch", "overSkin", "buttonListNormal");
		
		// This group has no disabledSkin entry, and closeButton and closeBtn below have only three
		// states, so asking for a missing state throws in getValue.
		push("ButtonSwitch2", "upSkin", "buttonListNormal2");
		push("ButtonSwitch2", "downSkin", "buttonListNormal2");
		push("ButtonSwitch2", "selectedUpSkin", "buttonListSelected2");
		push("ButtonSwitch2", "overSkin", "buttonListNormal2");
		
		push("ButtonPetGrowUp", "upSkin", "petPromote");
		push("ButtonPetGrowUp", "downSkin", "petPromotePress");
		push("ButtonPetGrowUp", "selectedUpSkin", "petPromote");
		push("ButtonPetGrowUp", "disabledSkin", "petPromoteDisable");
		push("ButtonPetGrowUp", "overSkin", "petPromote");
		
		push("ButtonNext","upSkin","nextBtnNormal");
		push("ButtonNext","downSkin","nextBtnPress");
		push("ButtonNext","selectedUpSkin","nextBtnPress");
		push("ButtonNext","disabledSkin","nextBtnDisable");
		push("ButtonNext","overSkin","nextBtnNormal");
		
		push("onlineAwardLeftBtn","upSkin","arrow_left_2");
		push("onlineAwardLeftBtn","downSkin","arrow_left_2");
		push("onlineAwardLeftBtn","selectedUpSkin","arrow_left_2");
		push("onlineAwardLeftBtn","disabledSkin","arrow_left_2");
		push("onlineAwardLeftBtn","overSkin","arrow_left_2");
		
		push("onlineAwardRightBtn","upSkin","arrow_right_2");
		push("onlineAwardRightBtn","downSkin","arrow_right_2");
		push("onlineAwardRightBtn","selectedUpSkin","arrow_right_2");
		push("onlineAwardRightBtn","disabledSkin","arrow_right_2");
		push("onlineAwardRightBtn","overSkin","arrow_right_2");
		
		push("ButtonDot", "upSkin", "btnDotNormal");
		push("ButtonDot", "downSkin", "btnDotNormal");
		push("ButtonDot", "selectedUpSkin", "btnDotSelected");
		push("ButtonDot", "disabledSkin", "btnDotNormal");
		push("ButtonDot", "overSkin", "btnDotNormal");
		
		push("closeButton","upSkin","close_up");
		push("closeButton","downSkin","close_press");
		push("closeButton","overSkin","close_up");
		
		push("closeBtn","upSkin","closebtn_up");
		push("closeBtn","downSkin","closebtn_press");
		push("closeBtn","overSkin","closebtn_up");
		
		push("moneyLabel","gold","money_3");
		push("moneyLabel","copper","money_1");
		push("moneyLabel","bindgold","money_2");
		push("moneyLabel","bindcopper","money_0");
		
		push("ToggleButton","upSkin","TabbedPane_top_tab_defaultImage");
		push("ToggleButton","downSkin","TabbedPane_top_tab_pressedImage");
		push("ToggleButton","overSkin","TabbedPane_top_tab_rolloverImage");
		push("ToggleButton","selectedSkin","TabbedPane_top_tab_pressedImage");
		
		// Not every value is a sprite name: tabGap holds a number as text, which the caller must
		// parse.
		push("TabbedPane","tabGap","5");
		push("TabbedPane","contentRoundImage","defaultBaseboard2");
		push("TabbedPane","upSkin","Button_defaultImage");
		push("TabbedPane","downSkin","Button_pressedImage");
		push("TabbedPane","overSkin","Button_defaultImage");
		push("TabbedPane","selectedSkin","Button_pressedImage");
		
		push("CheckBox","upSkin","CheckBox_defaultImage");
		push("CheckBox","downSkin","CheckBox_pressedImage");
		push("CheckBox","overSkin","CheckBox_rolloverImage");
		push("CheckBox","disabledSkin","CheckBox_disabledImage");
		push("CheckBox","selectedUpSkin","CheckBox_selectedImage");
		push("CheckBox","selectedDownSkin","CheckBox_pressedSelectedImage");
		push("CheckBox","selectedOverSkin","CheckBox_rolloverSelectedImage");
		push("CheckBox","selectedDisabledSkin","CheckBox_disabledSelectedImage");
		
		push("CheckDots","normal","btnDotNormal");
		push("CheckDots","selected","btnDotSelected");
		
		push("RadioButton","upSkin","RadioButton_defaultImage");
		push("RadioButton","downSkin","RadioButton_pressedImage");
		push("RadioButton","overSkin","RadioButton_rolloverImage");
		push("RadioButton","disabledSkin","RadioButton_disabledImage");
		push("RadioButton","selectedUpSkin","RadioButton_selectedImage");
		push("RadioButton","selectedDownSkin","RadioButton_pressedSelectedImage");
		push("RadioButton","selectedOverSkin","RadioButton_rolloverSelectedImage");
		push("RadioButton","selectedDisabledSkin","RadioButton_disabledSelectedImage");
		
		push("ProgressBar","trackSkin","realm_time_bar_bg");
		push("ProgressBar","barSkin","realm_time_bar");
		push("ProgressBarGreen","trackSkin","progressBar_bg1");
		push("ProgressBarGreen","barSkin","progressBar_fg2");

		push("ProgressBarRed","trackSkin","progressBar_bg1");
		push("ProgressBarRed","barSkin","progressBar_fg1");
		
		push("ProgressBarYellow","trackSkin","progressBar_bg1");
		push("ProgressBarYellow","barSkin","progressBar_fg3");
		
		// These values name other style groups in this table, not sprites.
		// getValue("ProgressBarGreenFac","FacSkin") gives ProgressBarGreen, and
		// getValue("ProgressBarGreen","barSkin") then gives progressBar_fg2.
		push("ProgressBarGreenFac","FacSkin","ProgressBarGreen");
		push("ProgressBarRedFac","FacSkin","ProgressBarRed");

		push("ComboBox","inputSkin","ComboBox_defaultImage");
		push("ComboBox","listSkin","alert_bg");
		
		push("TextInput","upSkin","ComboBox_defaultImage");
		push("TextInput","disabledSkin","ComboBox_defaultImage");
		
		push("NumberInput","upSkin","numberIcon");
		push("NumberInput","overSkin","numberIcon");
		push("NumberInput","downSkin","numberIcon");
		
	}
	/// <summary>
	/// Only init calls this, and by then dicCss is already set.
	/// </summary>
	private static void push(string name,string key,string val){
		if(dicCss==null){
			init();
		}
		dicCss.Add(getKey(name,key),val);
	}
	private static string getKey(string name,string key){
		return StringProfile(name,FIX_CLONE,key);
	}
	/// <summary>
	/// Concatenates all arguments in order, and an empty array gives an empty string. For example,
	/// ("Button", ".", "upSkin") returns Button.upSkin.
	/// </summary>
	public static string StringProfile(params string[] arr) {
        StringBuilder sb = new StringBuilder();
        for (int i = 0, j = arr.Length; i < j; i++)
            sb.Append(arr[i]);
        return sb.ToString();
    }
	/// <summary>
	/// For example, ("CheckBox","overSkin") returns CheckBox_rolloverImage. The indexer throws
	/// KeyNotFoundException for any pair not pushed in init, so an unknown group or state fails
	/// instead of returning null.
	/// </summary>
	public static string getValue(string name,string key){
		if(dicCss==null){
			init();
		}
		return dicCss[getKey(name,key)];
	}
}
