/*
 * Checks that saved user info survives a reload and that the shipped tables load. The first test
 * empties the save folder, so loading gives defaults and writes the file; it then saves changed
 * values and loads them back. The second test loads every table, then checks counts and lookups by
 * id.
 */
using System.IO;
using Xunit;

public class SaveAndTableTests
{
    [Fact]
    public void SavedUserInfoComesBackAndAMissingFileGivesDefaults()
    {
        // Emptying the folder first makes the first load hit a missing file.
        Session.ClearSaves();
        UserInfo first = Custom.Utils.LoadData<UserInfo>("Test.json");
        Assert.Equal(250, first.gold);
        Assert.Equal(new[] { 1 }, first.ownedCharacterList);
        Assert.True(File.Exists(Path.Combine(Session.SaveFolder, "Test.json")));

        first.gold = 42;
        first.ownedCharacterList.Add(7);
        first.selectedCharacterId = 7;
        Custom.Utils.SaveData(first, "Test.json");
        // The saved text must not hold the gold value in plain form.
        Assert.DoesNotContain("42", File.ReadAllText(Path.Combine(Session.SaveFolder, "Test.json")));

        UserInfo loaded = Custom.Utils.LoadData<UserInfo>("Test.json");
        Assert.Equal(42, loaded.gold);
        Assert.Equal(new[] { 1, 7 }, loaded.ownedCharacterList);
        Assert.Equal(7, loaded.selectedCharacterId);
    }

    [Fact]
    public void LoadAllTableFillsTheShippedTables()
    {
        TableManager.LoadAllTable();
        Assert.Equal(18, TableManager._characterTable.Count);
        Assert.Equal("CH_01", TableManager._characterTable.GetDataFromId(1).imageName);
        Assert.Equal("ACH_SCORE_10", TableManager._achievementTable.GetDataFromId("Score_10").GetAchievementId());
        Assert.Equal(12, TableManager._achievementTable.Count);
        Assert.True(TableManager._gameLevelTable.Count >= 2);
        // An id with no row gives null, not an exception.
        Assert.Null(TableManager._characterTable.GetDataFromId(99));
    }
}
