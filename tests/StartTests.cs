using ArabicSupport;
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void MenuShowsArabicOnFirstRunAndEnglishOnceSwitched()
    {
        Assert.StartsWith("scene Menu", Screen());
        Assert.Contains("LanguagesManagerMainMenu.textStartPSt = " + ArabicFixer.Fix("ابدا") + "\n", Screen());

        Type("LanguagesManagerMainMenu.ClickOnButtonLanguage");

        Assert.Contains("LanguagesManagerMainMenu.textStartPSt = Start\n", Screen());
    }
}
