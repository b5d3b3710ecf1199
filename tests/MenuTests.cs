/*
 * Drives the menu scenes and checks, by finding each scene's root object by name, which scene was
 * loaded after a button handler and the wait that follows it. Scene changes are delayed, so every
 * check waits past that delay first.
 */
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void StartMenuLoadsLoadSceneAndCopyrightAfterTheirDelay()
    {
        Start("StartScene");
        // The start label loads LoadScene after more than 0.1 s and within 0.14 s.
        Run("call StartScene StartLabelClick", "wait 0.1");
        Assert.NotNull(Find("StartScene"));
        Run("wait 0.04");
        Assert.NotNull(Find("LoadScene"));

        Start("StartScene");
        Run("call StartScene CopyrightButtonClick", "wait 0.14");
        Assert.NotNull(Find("CopyrightScene"));
    }

    [Fact]
    public void CopyrightGoesBackAndOpensTheAuthorsAddress()
    {
        Start("CopyrightScene");
        // The URL call is printed by the host rather than opened.
        Assert.Contains("OpenURL http://blog.example/index.php/archives/4/", Run("call CopyrightScene GoToURL", "wait 0.1"));
        Run("call CopyrightScene StartSceneButtonClick", "wait 0.1");
        Assert.NotNull(Find("StartScene"));
    }

    [Fact]
    public void ReplayExitsToStartOrReplaysThroughLoadScene()
    {
        // The scene to start and the object holding the handlers carry different names.
        Start("ReplayeScene");
        Run("call ReplayScene ExitButtonClick", "wait 0.14");
        Assert.NotNull(Find("StartScene"));
        Start("ReplayeScene");
        Run("call ReplayScene ReplayButtonClick", "wait 0.14");
        Assert.NotNull(Find("LoadScene"));
    }

    [Fact]
    public void RegisterPanelFillsItsPlaceholderAndId()
    {
        Start("LoadScene");
        Run("wait 0.02");
        var panel = Get<RegisterPanel>("Canvas/RegisterPanel");
        // The panel's name placeholder and id field are filled in after the first frame.
        Assert.Equal("赵C", panel.nameField.placeholder.GetComponent<Text>().text);
        Assert.Equal("1234567890", panel.idField.text);
    }
}
