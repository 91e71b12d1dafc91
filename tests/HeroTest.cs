/*
 * Builds a temporary start folder and a synthetic 1920x1080 screen, then checks hero
 * identification by slot, tile geometry, the click-driven countdown with its item toggles, the
 * posted usage report and how reference image names are parsed. Several tests repoint
 * config.StartPath and reload the catalogue, so they rely on running one at a time.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Net;
using System.Web;
using Capture;
using Hero;
using Xunit;

public class HeroTest
{
    // A folder as the overlay starts in: the shipped catalogue and images, and two portraits,
    // black with a white block where the other has none.
    private static string heroFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";
        string shipped = AppDomain.CurrentDomain.BaseDirectory + "/";
        Directory.CreateDirectory(dir + "heros");
        Directory.CreateDirectory(dir + "static/img");
        File.Copy(shipped + "heros/hero.xml", dir + "heros/hero.xml");
        foreach (string f in Directory.GetFiles(shipped + "static/img"))
        {
            File.Copy(f, dir + "static/img/" + Path.GetFileName(f));
        }
        portrait(10).Save(dir + "heros/lion.png");
        portrait(36).Save(dir + "heros/zeus.png");
        // Points the program at this folder before loading, as Main does with the base directory.
        config.StartPath = dir;
        DataHelper.DataHelper.init(config.hero_xml_file);
        return dir;
    }

    private static Bitmap portrait(int blockX)
    {
        Bitmap b = new Bitmap(64, 36);
        Graphics g = Graphics.FromImage(b);
        g.Clear(Color.Black);
        g.FillRectangle(Brushes.White, blockX, 6, 16, 16);
        return b;
    }

    // A 1920x1080 screen with lion at the left row's slot 0 and zeus at the right row's slot 1.
    private static Bitmap screen()
    {
        Bitmap shot = new Bitmap(1920, 1080);
        Graphics g = Graphics.FromImage(shot);
        // Lion's portrait goes to x 539 (544 - 5) and zeus's to x 1126 (1073 + 63 - 10), both at y
        // 4.
        g.DrawImage(portrait(10), new Rectangle(544 - 5, 4, 64, 36));
        g.DrawImage(portrait(36), new Rectangle(1073 + 63 - 10, 4, 64, 36));
        return shot;
    }

    private static int ticksToFinish(Hero.Hero h)
    {
        int n = 0;
        // Counts SecondsTask calls until the state leaves CDing, including the tick that ends it.
        while (h.skillState == HeroBase.SkillState.CDing)
        {
            h.SecondsTask();
            n++;
        }
        return n;
    }

    [Fact]
    public void identifiesTheHerosAtTheirSlots()
    {
        heroFolder();
        Bitmap shot = screen();
        Assert.Equal("lion", new Hero.Hero(0, true, shot).HeroInfo.name);
        Assert.Equal("zeus", new Hero.Hero(1, false, shot).HeroInfo.name);
        // Nothing is drawn at slot 2 of the left row, so no hero is identified there.
        Assert.Null(new Hero.Hero(2, true, shot).HeroInfo);
    }

    [Fact]
    public void clicksStartAndCancelTheCountdownAndToggleTheItems()
    {
        heroFolder();
        Bitmap shot = screen();
        Hero.Hero lion = new Hero.Hero(0, true, shot);
        Hero.Hero right = new Hero.Hero(0, false, shot);
        Avator a = lion.getAvator(0, 1f, 1920);
        right.getAvator(1, 1f, 1920);
        // At scale 1, lion's tile sits at x 544, y 88 and is 50 by 60.
        Assert.Equal(new[] { 544, 88, 50, 60 }, new[] { a.x, a.y, a.width, a.height });
        Assert.Equal(24, lion.getSkillIcon(1, 1f, 1920).width);

        WindowC win = WindowC.getInstance();
        // The hero point lies in the upper part of lion's tile and the item points in its lower
        // left and right; the window is never shown.
        Point hero = new Point(550, 100), itemLeft = new Point(550, 130), itemRight = new Point(580, 130);
        win.click(hero);
        Assert.Equal(HeroBase.SkillState.CDing, lion.skillState);
        Assert.Equal(HeroBase.SkillState.NoStart, right.skillState);
        // Lion's first cooldown of 160 takes 161 ticks to leave CDing.
        Assert.Equal(161, ticksToFinish(lion));

        // Once the countdown has finished, one click starts a new one and the next cancels it back
        // to NoStart.
        win.click(hero);
        win.click(hero);
        Assert.Equal(HeroBase.SkillState.NoStart, lion.skillState);

        // With the left item on, the countdown takes 121 ticks.
        win.click(itemLeft);
        win.click(hero);
        Assert.Equal(121, ticksToFinish(lion));

        // With the left item off again and the right item on, it takes 101 ticks.
        win.click(itemLeft);
        win.click(itemRight);
        win.click(hero);
        Assert.Equal(101, ticksToFinish(lion));

        // The right item taken off while cooling counts once the cooldown has run out.
        win.click(hero);
        win.click(itemRight);
        Assert.Equal(101, ticksToFinish(lion));
        win.click(hero);
        Assert.Equal(161, ticksToFinish(lion));

        // A slot with no hero found takes the item and cooldown clicks.
        Hero.Hero none = new Hero.Hero(2, true, shot);
        none.getAvator(2, 1f, 1920);
        // Clicks the empty slot's item point, then its hero point twice, so a start followed by a
        // cancel leaves it at NoStart.
        win.click(new Point(705, 130));
        win.click(new Point(680, 100));
        win.click(new Point(680, 100));
        Assert.Equal(HeroBase.SkillState.NoStart, none.skillState);
    }

    [Fact]
    public void sendCollectPostsTheReport()
    {
        HttpListener listener = new HttpListener();
        // A random port from 20000 to 39999, which lowers the chance of a clash.
        int port = new Random().Next(20000, 40000);
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        DataCollect collect = new DataCollect("1.0");
        collect.SendUrl = "http://127.0.0.1:" + port + "/collect/set";
        collect.sendCollect(DataCollect.Category.game_begin, "a b", false);

        IAsyncResult pending = listener.BeginGetContext(null, null);
        Assert.True(pending.AsyncWaitHandle.WaitOne(10000), "no report arrived");
        HttpListenerContext context = listener.EndGetContext(pending);
        // The body is parsed as a URL-encoded form, so "a b" has to survive encoding.
        NameValueCollection form = HttpUtility.ParseQueryString(
            new StreamReader(context.Request.InputStream).ReadToEnd());
        context.Response.Close();
        listener.Stop();

        Assert.Equal("POST", context.Request.HttpMethod);
        Assert.Contains("dotNetVersion", form["env"]);
        Assert.Equal("1.0", form["version"]);
        // game_begin is sent as 3, and false as 0.
        Assert.Equal("3", form["category"]);
        Assert.Equal("0", form["result"]);
        Assert.Equal("a b", form["remark"]);
    }

    [Fact]
    public void compareImgReadsEachReference()
    {
        string dir = heroFolder();
        Directory.CreateDirectory(dir + "identification/top");
        Directory.CreateDirectory(dir + "identification/map");
        // Reference names carry the side, x, y and an optional scale: l_10_20 is from the left at
        // 10,20 with the default scale 60, and r_5_6_1.5 is from the right at 5,6 with scale 1.5.
        // Width and height come from the image, 64 by 36.
        portrait(0).Save(dir + "identification/top/l_10_20.png");
        portrait(0).Save(dir + "identification/map/r_5_6_1.5.png");
        compare_img.init();

        compare_img.reference top = compare_img.dic["top"], map = compare_img.dic["map"];
        Assert.Equal(new object[] { true, 10, 20, 64, 36, 60f }, new object[] { top.from_left, top.x, top.y, top.width, top.height, top.root_bit });
        Assert.Equal(new object[] { false, 5, 6, 1.5f }, new object[] { map.from_left, map.x, map.y, map.root_bit });
    }
}
