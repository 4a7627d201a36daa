/*
 * Check the static data tables: Boot fills every static map, and the facts read entries back,
 * switch the culture and the language, and feed short CSV strings straight to InitStaticData to
 * pin down the reading rules. Those rules cover quoted cells holding commas and line breaks, empty
 * cells, duplicate IDs, skill trigger strings, and the '#' and ':' lists, which are parsed on
 * first read and then kept.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;
using Trigger = SkillStaticData.SkillTriggerType;

public class DataTests : World
{
    [Fact]
    public void BootLoadsEveryTable()
    {
        Boot();
        Assert.Contains("初始化所有靜態資料", Host.Logs);
        Assert.Equal("Exit the game?", MyLocalization.Get(77630));
        Assert.Equal(new[] { 101, 102 }, AbilityStaticData.s_AbilityMap[1].GetSkillList);
        Assert.Equal(new[] { 101 }, AbilityStaticData.s_AbilityMap[1].GetDefaultSkillList);
        Assert.Empty(AbilityStaticData.s_AbilityMap[2].GetSkillList);
        Assert.Empty(AbilityStaticData.s_AbilityMap[2].GetDefaultSkillList);
        MyGameItem item = Assert.Single(StageStaticData.s_StageMap[120002].GetDefaultItemList);
        Assert.Equal((1001, 2), (item.itemID, item.itemNumber));
        Assert.Equal(500001, StageStaticData.s_StageMap[120002].Storycard);
        SkillStaticData.SkillTriggerPack t = SkillStaticData.s_SkillMap[102].GetSkillTrigger();
        Assert.Equal((Trigger.hitCount, 3, 0), (t.type, t.keyID, t.count));
        Assert.Equal(animType.Skill01, SkillStaticData.s_SkillMap[102].SkillAnimation);
        Assert.True(GameItemStaticDate.s_GameItemMap[1003].IsTrash && !GameItemStaticDate.s_GameItemMap[1003].IsUseWhenGet);
        Assert.True(GameItemStaticDate.s_GameItemMap[1004].IsUseWhenGet && !GameItemStaticDate.s_GameItemMap[1004].IsTrash);
        Assert.Equal(44, TaskStaticDate.s_TaskMap.Count);
        Assert.Equal(0.5f, DramaStaticData.s_DramaMap[500002].AddTime);
        Assert.Equal("https://terms.galrorix.example/", ValueStaticData.s_valueMap["galrorix_url"].value01);
        // Entry 77591 must keep a line break from the table.
        Assert.Contains("\n", MyLocalization.Get(77591));
    }

    [Fact]
    public void TablesReadPointDecimalsOnACommaDevice()
    {
        System.Globalization.CultureInfo was = System.Globalization.CultureInfo.CurrentCulture;
        try
        {
            // de-DE writes decimals with a comma, so getting 0.95 here shows the tables are read
            // without regard to the current culture.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            Boot();
            Assert.Equal(0.95f, AbilityStaticData.s_AbilityMap[1].HitRate);
        }
        finally { System.Globalization.CultureInfo.CurrentCulture = was; }
    }

    // Columns no class has are skipped; HP is empty in the first row, ID 7 comes twice.
    const string Table = "ID,Name,Character,Description,Skilllist,Default,HP,AddTime,Reciprocal,Extra\n"
        + "7,\"Sal, the\nBrave\",\"Sal, the\nBrave\",first,101#102,0,,0.5,,x\n"
        + "7,Dup,Dup,second,0,,5,1,,y\n";

    [Fact]
    public void TableRowsComeOutAsEachClassSays()
    {
        // Ability's load throws on this table, yet the first row is stored: its quoted cell keeps
        // the comma and line break, the empty HP gives 0, and Default "0" gives [0] rather than an
        // empty list.
        Assert.Throws<ArgumentException>(() => AbilityStaticData.InitStaticData(Table));
        AbilityStaticData a = AbilityStaticData.s_AbilityMap[7];
        Assert.Equal("Sal, the\nBrave", a.Name);
        Assert.Equal(0, a.HP);
        Assert.Equal(new[] { 101, 102 }, a.GetSkillList);
        Assert.Equal(new[] { 0 }, a.GetDefaultSkillList);

        // Drama and Task do not throw on the duplicate: each logs it once, two logs in all, and
        // keeps the first row.
        DramaStaticData.InitStaticData(Table);
        TaskStaticDate.InitStaticData(Table);
        Assert.Equal("Sal, the\nBrave", DramaStaticData.s_DramaMap[7].Character);
        Assert.Equal(0.5f, DramaStaticData.s_DramaMap[7].AddTime);
        Assert.Equal("first", TaskStaticDate.s_TaskMap[7].Description);
        Assert.Equal(2, Host.Logs.Count(l => l == "ID重複:7"));

        Assert.Throws<ArgumentException>(() => StageStaticData.InitStaticData(Table));
        // An empty Reciprocal cell gives 0, whereas a table with no Reciprocal column leaves the
        // default 300, as the last fact shows.
        Assert.Equal(0, StageStaticData.s_StageMap[7].Reciprocal);
        Assert.Throws<ArgumentException>(() => SkillStaticData.InitStaticData(Table));
        Assert.Throws<ArgumentException>(() => GameItemStaticDate.InitStaticData(Table));
        Assert.Throws<ArgumentException>(() => ValueStaticData.InitStaticData(Table));
        ClearTables();
        // The non-numeric Repulse cell makes the load throw instead of being skipped.
        Assert.Throws<FormatException>(() => SkillStaticData.InitStaticData("ID,Repulse\n1,x"));
    }

    [Fact]
    public void OnlyLocalizationReloadsAndTheSavedLanguageApplies()
    {
        Boot();
        MyStaticDataManager data = GameObject.Find("Main/StaticData").GetComponent<MyStaticDataManager>();
        MyLocalization.s_LocalizationMap[77630].English = "changed";
        StageStaticData.s_StageMap.Remove(120004);
        DramaStaticData.s_DramaMap.Clear();
        Save.Language = "Arabic";
        // InitLocalization applies the saved language, Arabic giving right-to-left mode, without
        // rereading the table, so the edited English text survives.
        data.InitLocalization();
        Assert.Equal(WriterMode.RTL, MyLocalization.NowWriteMode);
        Assert.Equal("Arabic", MyLocalization.m_FungusLocalization.ActiveLanguage);
        Assert.Equal("changed", MyLocalization.s_LocalizationMap[77630].English);
        // InitAllStaticData rereads localization, restoring the English text and serving the
        // Arabic one, while the removed stage stays gone and the drama map holds 8 entries.
        data.InitAllStaticData();
        Assert.Equal("؟ةبعللا نم جورخلا ديرت له", MyLocalization.Get(77630));
        Assert.Equal("Exit the game?", MyLocalization.s_LocalizationMap[77630].English);
        Assert.False(StageStaticData.s_StageMap.ContainsKey(120004));
        Assert.Equal(8, DramaStaticData.s_DramaMap.Count);
    }

    static SkillStaticData.SkillTriggerPack T(string s) { return new SkillStaticData { SkillTrigger = s }.GetSkillTrigger(); }

    [Fact]
    public void SkillTriggersAndAnimations()
    {
        Assert.Equal(Trigger.common, T("").type);
        Assert.Equal(Trigger.common, T("0").type);
        Assert.Equal(Trigger.common, T("9#1#1").type);
        // Type 1 reads keyID from the second field; a missing field gives 0, as with "2";
        // "3#101#1" fills keyID 101 and count 1.
        Assert.Equal((Trigger.attackerHalfHp, 2, 0), (T("1#2").type, T("1#2").keyID, T("1#2").count));
        Assert.Equal((Trigger.deffenderHalfHp, 0, 0), (T("2").type, T("2").keyID, T("2").count));
        Assert.Equal((Trigger.afterSkill, 101, 1), (T("3#101#1").type, T("3#101#1").keyID, T("3#101#1").count));
        // Types 5 and 6 set fixed keyIDs, ignoring any further fields.
        Assert.Equal((Trigger.spEvent, 9999001), (T("5#4#4").type, T("5#4#4").keyID));
        Assert.Equal((Trigger.spEvent, 9999002), (T("6").type, T("6").keyID));
        Assert.Throws<FormatException>(() => T("x"));
        Assert.Equal(animType.Attack02, new SkillStaticData { Animation = "Attack02" }.SkillAnimation);
        Assert.Equal(animType.Idle, new SkillStaticData { Animation = "Hurt" }.SkillAnimation);
        Assert.Equal(animType.Idle, new SkillStaticData { Animation = "Fly" }.SkillAnimation);
    }

    [Fact]
    public void ListsAreParsedOnceAndSkipUnknownItems()
    {
        AbilityStaticData a = new AbilityStaticData { Skilllist = "101", Default = "" };
        Assert.Equal(new[] { 101 }, a.GetSkillList);
        a.Skilllist = "102#103";
        // The list is parsed on first read and cached, so changing Skilllist afterwards has no
        // effect.
        Assert.Equal(new[] { 101 }, a.GetSkillList);
        Assert.Empty(a.GetDefaultSkillList);
        // A non-numeric entry makes the parse throw rather than be dropped.
        Assert.Throws<FormatException>(() => new AbilityStaticData { Skilllist = "101#a" }.GetSkillList);

        // With no item table loaded by this fact yet, 1001 counts as unknown and is left out.
        Assert.Empty(new StageStaticData { DefaultItem = "1001:2" }.GetDefaultItemList);
        GameItemStaticDate.InitStaticData("ID,Trash\n1001,0\n1002,1");
        StageStaticData s = new StageStaticData { DefaultItem = "1001:2#9999:1#1002:3" };
        // 9999 is not in the item table just loaded, so it is skipped; the two known pairs keep
        // their order.
        Assert.Equal(new[] { (1001, 2), (1002, 3) }, s.GetDefaultItemList.Select(i => (i.itemID, i.itemNumber)));
        s.DefaultItem = "";
        // Cached like the skill list, so clearing DefaultItem still gives two items.
        Assert.Equal(2, s.GetDefaultItemList.Count);
        StageStaticData.InitStaticData("ID,Scene\n5,Forest");
        // This table has no Reciprocal column, so the default 300 stays.
        Assert.Equal(300, StageStaticData.s_StageMap[5].Reciprocal);
    }
}
