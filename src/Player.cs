/*
 * Holds plain data for one player: profile, sound and vibration switches, item counts and locks,
 * skin choice, and star-to-level tables. ToString dumps all of it through reflection.
 */
using System.Collections.Generic;
using Zalrevik;
using UnityEngine;

public class Player
{
    public string id;
    public string nickname;
    public int level;
    public int coin;
    public int curSelectMissionId;
    /// <summary>
    /// These static counters are shared by all Player instances instead of being stored per player.
    /// </summary>
    public static int giveUpTimes;//放弃关卡的次数
    public static int getTimes;//福利箱子领取次数
    public int soundMusicVolume;
    public bool music_State = true; // 声音开关
    public bool vibrate_State = true; // 震动开关
    public int curStarCount;
    public int HintItemCount = 1;  // 提示道具使用次数
    public bool HintItemLock = true; // 提示道具可不可用
    public int FreshItemCount = 1; // 刷新道具使用次数
    public bool FreshItemLock = true; // 刷新道具可不可用
    public int BackItemCount = 1;  // 撤回道具使用次数
    public bool BackItemLock = true; // 撤回道具可不可用
    public string themeType = "";  // 皮肤组
    public string skinType = "";  // 皮肤对应的名字
    public static int isShowLvupView;

    public List<int> StarCountToLevel_Level = new List<int>();//进关卡时：收集了多少颗星星，可以解锁几关
    public List<int> StarCountToLevel_Star = new List<int>();//收集了多少颗星星，可以解锁几关


    public override string ToString()
    {
        // Reflection-based, so any new field appears in the output with no extra code.
        return ObjectUtils.ToStringReflection(this);
    }

}
