using System;
using UnityEngine;

/// <summary>
/// Members are numbered 1 to 11 in sequence, not as single bits, so combining two with | can equal
/// a third: yijie|junhai is 1|2 = 3, which is yiniu.
/// </summary>
[Flags]
public enum SDKPlatformCType
{
	/// <summary>
	/// 易接
	/// </summary>
	yijie=1,
	
	/// <summary>
	/// 渠道君海
	/// </summary>
	junhai=2,
	
	/// <summary>
	/// 易牛
	/// </summary>
	yiniu=3,
	
	/// <summary>
	/// 神海
	/// </summary>
	shenhai=4,
	
	/// <summary>
	/// 奇天
	/// </summary>
	qitian=5,
	
	/// <summary>
	/// 云畅
	/// </summary>
	yunchang=6,
	
	/// <summary>
	/// 游戏
	/// </summary>
	youxi=7,
	
	/// <summary>
	/// 泰坦玩
	/// </summary>
	titanwan=8,
	
	/// <summary>
	/// 互娱IOS
	/// </summary>
	hulaiios=9,
	
	/// <summary>
	/// 崧澍
	/// </summary>
	songshu=10,
	
	/// <summary>
	/// 泰国渠道
	/// </summary>
	taiguo=11,
}
