/*
 * Checks that PlayerPrefsXY bools read back as written. A key that was never written returns the
 * default passed in, or false when no default is given.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PlayerPrefsXYTests
{
    [Fact]
    public void BoolsReadBackAsWrittenAndUnwrittenKeysGiveTheDefault()
    {
        File.Delete(PlayerPrefs.FileName);
        Assert.True(PlayerPrefsXY.GetBool("level2", true));
        Assert.False(PlayerPrefsXY.GetBool("level2"));
        PlayerPrefsXY.SetBool("level2", false);
        PlayerPrefsXY.SetBool("level3", true);
        Assert.False(PlayerPrefsXY.GetBool("level2", true));
        Assert.True(PlayerPrefsXY.GetBool("level3", false));
    }
}
