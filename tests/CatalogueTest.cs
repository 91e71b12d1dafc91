/*
 * Reads the shipped hero.xml and checks two heroes: lion with level-based cooldowns and an item
 * effect, and zeus with one cooldown and no skill icon.
 */
using System;
using System.IO;
using Hero;
using Xunit;

public class CatalogueTest
{
    [Fact]
    public void readsTheShippedHerosAndKeepsThemWhenTheFileIsMissing()
    {
        DataHelper.DataHelper.init(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "heros/hero.xml"));

        HeroInfo lion = new HeroInfo(DataHelper.DataHelper.findHero("lion"));
        Assert.True(lion.cd_dif);
        Assert.Equal(new[] { 160, 100, 40 }, lion.cd_times);
        Assert.True(lion.hava_a_effect);
        Assert.Equal(new[] { 100, 60, 20 }, lion.a_cd_times);
        Assert.Equal(24, lion.skill_icon.Width);

        HeroInfo zeus = new HeroInfo(DataHelper.DataHelper.findHero("zeus"));
        Assert.False(zeus.cd_dif);
        Assert.Equal(90, zeus.cd_time);
        Assert.False(zeus.hava_a_effect);
        Assert.Null(zeus.skill_icon);

        Assert.Null(DataHelper.DataHelper.findHero("nobody"));
        // An init on a missing file leaves the catalogue that is already loaded in place, so zeus
        // is still found.
        DataHelper.DataHelper.init("missing.xml");
        Assert.Equal("宙斯", DataHelper.DataHelper.findHero("zeus")["name_cn"]);
    }
}
