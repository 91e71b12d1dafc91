/*
 * Works out which hero sits in each portrait slot of a captured screen image and tracks that
 * hero's skill cooldown as an overlay tile. Hero crops its slot from a background image, matches
 * the crop with ImageMatcher, and loads cooldown data through DataHelper into a HeroInfo. HeroBase
 * holds the state. A click on the portrait zone starts or cancels a cooldown, clicks on the two
 * item zones toggle a 0.75 time scale or the alternate a_ time set, and each SecondsTask call
 * counts down one step. getAvator redraws the tile from that state and is where the click zones
 * get registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Capture;
using System.IO;
using System.ServiceModel.Web;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.Drawing.Drawing2D;

namespace Hero
{
    /// <summary>
    /// Cooldown state for one slot: a single or three-row countdown, two item toggles that alter
    /// it, and the click rectangle handler that drives it.
    /// </summary>
    [Serializable]
    public class HeroBase
    {
        /// <summary>
        /// NoStart and CDFinished draw the same idle tile. CDing is the only state in which
        /// SecondsTask counts, and in which a portrait click cancels instead of starting.
        /// </summary>
        public enum SkillState
        {
            NoStart,
            CDing,
            CDFinished,
        }
        public SkillState skillState;
        public HeroInfo HeroInfo;
        /// <summary>
        /// Portrait size in unscaled pixels. It is used both to crop the source image and to space
        /// tiles apart.
        /// </summary>
        public Size HeadImgSize = new Size(51, 36);
        /// <summary>
        /// Scale factor applied by getInt. getAvator sets it on every redraw, so any position
        /// computed before the first getAvator call uses 1.
        /// </summary>
        public float bit = 1f;

        /// <summary>
        /// Remaining single countdown, read only when CDDif is false.
        /// </summary>
        protected int lastTime = 120;
        /// <summary>
        /// True selects the three-row countdown in lastTimes; false selects the single lastTime.
        /// </summary>
        public bool CDDif = false;
        /// <summary>
        /// One remaining value per row. SecondsTask and the drawing code index three rows.
        /// </summary>
        protected int[] lastTimes = new int[] { 120, 80, 80 };
        /// <summary>
        /// Values a new cooldown copies from. drawRun also uses them as the bar denominators, so
        /// they must stay untouched while cooling.
        /// </summary>
        protected int lastMaxTime = 120;
        protected int[] lastMaxTimes = new int[] { 120, 80, 80 };
        /// <summary>
        /// Holds only the most recent rectangle, because addClickEvent overwrites it on every call.
        /// </summary>
        protected ClickRect clickRect = null;

        /// <summary>
        /// When set, starting a cooldown multiplies every time by 0.75.
        /// </summary>
        public bool haveItemLeft = false;
        /// <summary>
        /// Chooses between HeroInfo's a_ times and cd_ times in checkHaveA.
        /// </summary>
        public bool haveItemRight = false;

        public void afterFindHero()
        {
        }

        /// <summary>
        /// Each call creates and registers a new rectangle. The key becomes its id, and OnClick
        /// decides what to do from the id's prefix.
        /// </summary>
        public void addClickEvent(string key, Point start, Point end)
        {
            clickRect = new ClickRect(key, start, end);
            clickRect.OnClick += OnClick;
        }

        /// <summary>
        /// The item prefixes are tested first, so only ids starting with neither (the hero zone)
        /// start or cancel a cooldown. An item_left toggle never changes a cooldown that is already
        /// running; it affects only the next start.
        /// </summary>
        protected void OnClick(object sender, EventArgs e)
        {
            ClickRect cr = sender as ClickRect;
            if (cr.id.StartsWith("item_left"))
            {
                haveItemLeft = !haveItemLeft;
            }
            else if (cr.id.StartsWith("item_right"))
            {
                haveItemRight = !haveItemRight;
                // While cooling, the swap waits until the cooldown is cancelled or finishes, both of
                // which call checkHaveA.
                if (skillState != SkillState.CDing)
                {
                    checkHaveA();
                }
            }
            else if (skillState != SkillState.CDing)
            {
                // Starting copies the maximum values, so the countdown never writes into
                // lastMaxTimes.
                skillState = SkillState.CDing;
                lastTime = lastMaxTime;
                lastTimes = lastMaxTimes.Clone() as int[];
                if (haveItemLeft)
                {
                    // The cast truncates. For example, 120 becomes 90, and 45 becomes 33 (from
                    // 33.75).
                    lastTime = (int)(lastTime * 0.75f);
                    for (int i = 0; i < lastTimes.Length; i++)
                    {
                        lastTimes[i] = (int)(lastTimes[i] * 0.75f);
                    }
                }
            }
            else if (skillState == SkillState.CDing)
            {
                // Cancelling returns to NoStart rather than CDFinished, which draws the same idle
                // tile.
                skillState = SkillState.NoStart;
                checkHaveA();
            }
        }

        /// <summary>
        /// Does nothing when the slot has no hero or the hero has no a_cd_time. Otherwise resets
        /// current and max times to the pair matching haveItemRight. lastTimes shares HeroInfo's
        /// array here, but starting a cooldown replaces it with a copy first.
        /// </summary>
        private void checkHaveA()
        {
            if (haveItemRight && HeroInfo != null && HeroInfo.hava_a_effect)
            {
                lastTime = HeroInfo.a_cd_time;
                lastTimes = HeroInfo.a_cd_times;
                lastMaxTime = HeroInfo.a_cd_time;
                lastMaxTimes = (HeroInfo.a_cd_times.Clone() as int[]);
                CDDif = HeroInfo.a_cd_dif;
            }
            else if (!haveItemRight && HeroInfo != null && HeroInfo.hava_a_effect)
            {
                lastTime = HeroInfo.cd_time;
                lastTimes = HeroInfo.cd_times;
                lastMaxTime = HeroInfo.cd_time;
                lastMaxTimes = (HeroInfo.cd_times.Clone() as int[]);
                CDDif = HeroInfo.cd_dif;
            }
        }

        /// <summary>
        /// Advances one step, but only while CDing. In split mode every nonzero row drops by one,
        /// and the cooldown finishes on the first call that finds all three rows at zero: {1,0,0}
        /// becomes {0,0,0}, and the next call finishes. In single mode it finishes as soon as
        /// lastTime falls below 1, so a lastTime of 2 finishes on the second call.
        /// </summary>
        public void SecondsTask()
        {
            if (skillState == SkillState.CDing)
            {
                if (CDDif)
                {
                    bool hasfinish = true;
                    for (int i = 0; i < 3; i++)
                    {
                        if (lastTimes[i] > 0)
                        {
                            lastTimes[i]--;
                            hasfinish = false;
                        }
                    }
                    if (hasfinish)
                    {
                        skillState = SkillState.CDFinished;
                        // Finishing reloads the times from HeroInfo, so the next cooldown starts
                        // from the set matching the current item_right state.
                        checkHaveA();
                    }
                }
                else
                {
                    lastTime--;
                    if (lastTime < 1)
                    {
                        skillState = SkillState.CDFinished;
                        checkHaveA();
                    }
                }
            }
        }

        /// <summary>
        /// Scales an unscaled pixel value by bit and truncates. With bit 1.5, 113 becomes 169.
        /// </summary>
        protected int getInt(int num)
        {
            return (int)(num * bit);
        }

        /// <summary>
        /// Returns null when DataHelper has no row for the name or the row has an empty cd_time.
        /// The Hero constructor then keeps its default times.
        /// </summary>
        protected HeroInfo getHeroInfo(string name)
        {
            Dictionary<string, string> dic = DataHelper.DataHelper.findHero(name);
            if (dic == null || dic["cd_time"] == "")
            {
                return null;
            }
            return new HeroInfo(dic);
        }

        /// <summary>
        /// Returns null for a null image. Otherwise the image is redrawn into a new Bitmap, saved
        /// as BMP, and the whole stream is copied out after rewinding.
        /// </summary>
        public byte[] GetByteImage(Image img)
        {
            byte[] imageBytes = null;
            if (img != null)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    Bitmap bmp = new Bitmap(img);
                    bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                    imageBytes = new byte[ms.Length];
                    ms.Position = 0;
                    ms.Read(imageBytes, 0, imageBytes.Length);
                    bmp.Dispose();
                }
            }
            return imageBytes;
        }
    }

    /// <summary>
    /// Cooldown and icon data for one hero from a DataHelper row. The cd_ fields are the normal
    /// times, and the a_ fields are the times used while the right item is held.
    /// </summary>
    [Serializable]
    public class HeroInfo
    {
        public string name = "";
        public string name_cn = "";
        public bool cd_dif = true;
        public int cd_time = 120;
        public int[] cd_times = new int[3];

        /// <summary>
        /// Set only when a_cd_time is non-empty. When false, checkHaveA leaves the current times
        /// alone.
        /// </summary>
        public bool hava_a_effect = false;
        public bool a_cd_dif = true;
        public int a_cd_time = 120;
        public int[] a_cd_times = new int[3];

        /// <summary>
        /// Stays null when the row's skill field is empty.
        /// </summary>
        public Image skill_icon = null;
        public int id = 0;

        public HeroInfo()
        {
        }

        /// <summary>
        /// cd_time is either one integer for a single countdown or three values written as a/b/c.
        /// In single mode cd_times stays {0,0,0}; in split mode cd_time stays 120. An empty
        /// dictionary leaves all defaults.
        /// </summary>
        public HeroInfo(Dictionary<string, string> data)
        {
            // A non-empty dictionary must contain the keys id, name, name_cn, cd_time, a_cd_time
            // and skill, or the indexer throws. Numeric fields that are not integers make
            // int.Parse throw.
            if (data.Count > 0)
            {
                id = int.Parse(data["id"]);
                name = data["name"];
                name_cn = data["name_cn"];
                // For example, "90" gives single mode with cd_time 90, while "80/60/40" gives
                // split mode with cd_times {80, 60, 40}.
                if (!data["cd_time"].Contains("/"))
                {
                    cd_dif = false;
                    cd_time = int.Parse(data["cd_time"]);
                }
                else
                {
                    cd_dif = true;
                    cd_times = splitCdTime(data["cd_time"]);
                }
                // An empty a_cd_time leaves hava_a_effect false and the a_ fields at their
                // defaults.
                if (data["a_cd_time"] != "")
                {
                    if (!data["a_cd_time"].Contains("/"))
                    {
                        a_cd_dif = false;
                        a_cd_time = int.Parse(data["a_cd_time"]);
                    }
                    else
                    {
                        a_cd_dif = true;
                        a_cd_times = splitCdTime(data["a_cd_time"]);
                    }
                    hava_a_effect = true;
                }
                if (data["skill"] != "")
                {
                    skill_icon = Base64ToImg(data["skill"]);
                }
            }
        }

        /// <summary>
        /// Reads exactly the first three parts. Fewer than three throws IndexOutOfRangeException,
        /// and any extra parts are ignored.
        /// </summary>
        private int[] splitCdTime(string cdtims)
        {
            string[] temp = cdtims.Split('/');
            return new int[] { int.Parse(temp[0]), int.Parse(temp[1]), int.Parse(temp[2]) };
        }

        /// <summary>
        /// base64编码的文本 转为图片
        /// </summary>
        /// <param name="base64string">base64编码的文本</param>
        /// <returns>图片</returns>
        private Image Base64ToImg(string base64string)
        {
            byte[] arr = Convert.FromBase64String(base64string);
            // The stream is left open because a GDI+ Bitmap created from a stream needs that
            // stream for the bitmap's lifetime.
            MemoryStream ms = new MemoryStream(arr);
            Bitmap bmp = new Bitmap(ms);

            return bmp;
        }
    }

    /// <summary>
    /// One portrait slot on the left or right side. It positions the slot, identifies its hero, and
    /// draws its tile with the cooldown overlay.
    /// </summary>
    [Serializable]
    public class Hero : HeroBase
    {
        /// <summary>
        /// Slot position within its side. Each step shifts x by 12 + 51 = 63 unscaled pixels, and
        /// indices 0 to 4 get their own colour.
        /// </summary>
        public int index = 0;
        public bool inLeft;
        private int HeadImgDistance = 12;
        /// <summary>
        /// drawAvator sets this from side and index, and drawRun reuses it, so drawAvator has to
        /// run first.
        /// </summary>
        private Color colorBack = Color.FromArgb(255, 107, 0);
        /// <summary>
        /// Top-left of slot 0 on this side, recomputed from the screen width by updateStartPoint.
        /// </summary>
        private Point StartPoint = new Point(0, 0);

        private bool IsDrawHeroCnName = false;

        /// <summary>
        /// StartPoint must be set before findHero crops the portrait. bit is still 1 at this point,
        /// so the crop uses unscaled offsets. A null HeroInfo keeps CDDif false and the maximums at
        /// 120 and {120, 80, 80}.
        /// </summary>
        public Hero(int index, bool inLeft, Image background)
        {
            this.index = index;
            this.inLeft = inLeft;
            
            //if the file debug.debug is exist, then show the hero name
            updateStartPoint(background.Width);
            HeroInfo = findHero(background);
            if (HeroInfo != null)
            {
                CDDif = HeroInfo.cd_dif;
                lastMaxTime = HeroInfo.cd_time;
                lastMaxTimes = (HeroInfo.cd_times.Clone() as int[]);
            }
            // The relative path resolves against the working directory, not config.StartPath.
            if (File.Exists("debug.debug")) IsDrawHeroCnName = true;
        }

        /// <summary>
        /// Left slots start 416 scaled pixels left of the screen centre and right slots 113 to the
        /// right of it; y is a fixed 4. For example, a 1920 width at bit 1 gives x 544 on the left
        /// and 1073 on the right.
        /// </summary>
        private void updateStartPoint(int ScreenWidth)
        {
            if (inLeft)
            {
                StartPoint = new Point(ScreenWidth / 2 - getInt(416), 4);
            }
            else
            {
                StartPoint = new Point(ScreenWidth / 2 + getInt(113), 4);
            }
        }

        /// <summary>
        /// The index argument only labels the Avator; the position comes from this.index and the
        /// current bit field. The 24-pixel icon sits 24 scaled pixels above the tile's top edge, at
        /// the same x. At bit 1 that gives y 64 against the tile's 88.
        /// </summary>
        internal Avator getSkillIcon(int index, float bit, int ScreenWidth)
        {
            Avator a = new Avator(index);

            updateStartPoint(ScreenWidth);

            a.x = StartPoint.X + getInt(this.index * (HeadImgDistance + HeadImgSize.Width));
            a.y = getInt(HeadImgSize.Height + 52 - 24);

            a.width = getInt(24);
            a.height = getInt(24);

            a.image = new Bitmap(HeroInfo.skill_icon, a.width, a.height);
            return a;
        }

        /// <summary>
        /// Builds the tile at a base size of 50x60 and registers three click zones over it. The top
        /// 39 scaled pixels form the hero zone, and the strip below splits in half into left and
        /// right item zones. For example, slot 2 on the left of a 1920 screen at bit 1 gives x =
        /// 544 + 2 * 63 = 670 and y = 88. Each call creates three new rectangles reusing the same
        /// ids.
        /// </summary>
        public Avator getAvator(int index, float bit,int ScreenWidth)
        {
            this.bit = bit;
            updateStartPoint(ScreenWidth);

            Avator a = new Avator(index);

            Image img = drawAvator();

            Graphics g = Graphics.FromImage(img);
            // drawRun disposes g, so g is not used after this call.
            drawRun(g);

            a.x = StartPoint.X + getInt(this.index * (HeadImgDistance + HeadImgSize.Width));
            a.y = getInt(HeadImgSize.Height + 52);

            a.width = getInt(50);
            a.height = getInt(60);

            // Resizing produces a new bitmap, which lets the full-size source be disposed.
            a.image = new Bitmap(img, a.width, a.height);
            img.Dispose();

            addClickEvent("hero" + this.index.ToString(), new Point(a.x, a.y), new Point(a.x + a.width, a.y + getInt(39)));
            addClickEvent("item_left" + this.index.ToString(), new Point(a.x, a.y + getInt(39)), new Point(a.x + a.width / 2, a.y + a.height));
            addClickEvent("item_right" + this.index.ToString(), new Point(a.x + a.width / 2, a.y + getInt(39)), new Point(a.x + a.width, a.y + a.height));

            return a;
        }

        /// <summary>
        /// Draws text and bars in unscaled 50x60 tile coordinates. Idle states show three fixed row
        /// labels in split mode, or the full cooldown in single mode. While cooling, each bar is 42
        /// times remaining over maximum: a lastTime of 30 out of 120 gives a 10.5-pixel bar. Rows
        /// are 12 pixels apart and 11 high, at y 4, 16 and 28.
        /// </summary>
        private void drawRun(Graphics p)
        {
            StringFormat format = new StringFormat();

            format.Alignment = StringAlignment.Center;
            var fc = new Font(config.font_family_name, 7f, FontStyle.Bold);
            Brush fc_back = new SolidBrush(Color.FromArgb(160, Color.Black));

            if (skillState == SkillState.NoStart || skillState == SkillState.CDFinished)
            {
                string[] texts = new string[] { "6 - 11", "12 - 18", "18 - 25" };
                if (CDDif)
                {
                    int i = 0;
                    foreach (var v in texts)
                    {
                        // Each string is drawn twice, first as a translucent black copy one pixel
                        // down and to the right, then in white on top, which gives a drop shadow.
                        p.DrawString(v, fc, fc_back, new RectangleF(5, 4 + i * 12 + 1, 42, 11), format);
                        p.DrawString(v, fc, Brushes.White, new RectangleF(4, 4 + i * 12, 42, 11), format);
                        i++;
                    }
                }
                else
                {
                    p.DrawString(lastMaxTime.ToString(), fc, fc_back, 
                        new RectangleF(5, 19, 42, 11), format);
                    p.DrawString(lastMaxTime.ToString(), fc, Brushes.White, new RectangleF(4, 18, 42, 11), format);
                }
            }
            else if (skillState == SkillState.CDing)
            {
                if (CDDif)
                {
                    int i = 0;
                    foreach (var v in lastTimes)
                    {
                        var b = new LinearGradientBrush(new Rectangle(4, 4 + i * 12, 1, 11),
                            Color.FromArgb(255, colorBack), Color.FromArgb(200, colorBack), LinearGradientMode.Vertical);
                        b.SetBlendTriangularShape(0.5f);

                        float barWidth = 42 * ((float)lastTimes[i] / lastMaxTimes[i]);
                        
                        p.FillRectangle(b, 4, 4 + i * 12, barWidth, 11);
                        b.Dispose();
                        p.DrawString(v.ToString(), fc, fc_back, 
                            new RectangleF(5, 4 + i * 12 + 1, 42, 11), format);
                        p.DrawString(v.ToString(), fc, Brushes.White, new RectangleF(4, 4 + i * 12, 42, 11), format);
                        i++;
                    }
                }
                else
                {
                    var b = new LinearGradientBrush(new Rectangle(4, 4, 42, 35),
                        Color.FromArgb(255, colorBack), Color.FromArgb(200, colorBack), LinearGradientMode.Vertical);
                    b.SetBlendTriangularShape(0.5f);

                    float barWidth = 42 * ((float)lastTime / lastMaxTime);

                    p.FillRectangle(b, 4, 4, barWidth, 35);
                    b.Dispose();
                    
                    p.DrawString(lastTime.ToString(), fc, fc_back, new RectangleF(5, 19, 42, 11), format);
                    p.DrawString(lastTime.ToString(), fc, Brushes.White, new RectangleF(4, 18, 42, 11), format);
                }
            }

            if (IsDrawHeroCnName && HeroInfo != null)
            {
                p.DrawString(HeroInfo.name_cn, fc, Brushes.White, new Point(0, 0));
            }
            fc.Dispose();
            fc_back.Dispose();
            format.Dispose();
            // Disposes the Graphics the caller passed in.
            p.Dispose();
        }
        
        /// <summary>
        /// Crops the slot's 51x36 portrait using unscaled offsets, so slot 1 on the left of a 1920
        /// image starts at x 607, y 4. Any "~" characters are stripped from the matched name, and
        /// the result "none" means no hero.
        /// </summary>
        public HeroInfo findHero(Image background)
        {
            Bitmap cutBg = new Bitmap(HeadImgSize.Width, HeadImgSize.Height);
            Rectangle cutRect = new Rectangle(StartPoint.X + (HeadImgSize.Width + HeadImgDistance) * index, StartPoint.Y,
                HeadImgSize.Width, HeadImgSize.Height);
            
            Graphics g = Graphics.FromImage(cutBg);
            g.DrawImage(background,
                    new Rectangle(0, 0, HeadImgSize.Width, HeadImgSize.Height), cutRect, GraphicsUnit.Pixel);
            g.Dispose();

            string heroName = ImageMatcher.findHero(cutBg, inLeft, index).Replace("~", "");
            cutBg.Dispose();
            if (heroName == "none")
            {
                return null;
            }
            return getHeroInfo(heroName);
        }
        
        /// <summary>
        /// Loads the tile background and paints bars in the slot colour: strong (alpha 255 to 200)
        /// when idle and faint (60 to 30) while cooling. Split mode gets three 11-pixel rows and
        /// single mode one 35-pixel block. The item icons go in the strip from y 41 to 57, and a
        /// held item shows its _off image.
        /// </summary>
        public Image drawAvator()
        {
            Image img = Image.FromFile(config.static_path + "/img/avator_back.png");
            Graphics g = Graphics.FromImage(img);
            if (inLeft)
            {
                // Indices outside 0 to 4 keep the previous colorBack, which starts equal to the
                // left-side slot 4 colour.
                switch (index)
                {
                    case 0: colorBack = Color.FromArgb(53, 97, 246); break;
                    case 1: colorBack = Color.FromArgb(40, 216, 122); break;
                    case 2: colorBack = Color.FromArgb(155, 1, 155); break;
                    case 3: colorBack = Color.FromArgb(243, 240, 11); break;
                    case 4: colorBack = Color.FromArgb(255, 107, 0); break;
                    default: break;
                }
            }
            else
            {
                switch (index)
                {
                    case 0: colorBack = Color.FromArgb(254, 134, 194); break;
                    case 1: colorBack = Color.FromArgb(161, 180, 71); break;
                    case 2: colorBack = Color.FromArgb(101, 217, 247); break;
                    case 3: colorBack = Color.FromArgb(0, 131, 33); break;
                    case 4: colorBack = Color.FromArgb(164, 105, 0); break;
                    default: break;
                }
            }
           
            Brush BackColor = new SolidBrush(colorBack);

            if (skillState != SkillState.CDing)
            {
                if (CDDif)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        var b = new LinearGradientBrush(new Rectangle(4, 4 + i * 12, 42, 11),
                            Color.FromArgb(255, colorBack), Color.FromArgb(200, colorBack), LinearGradientMode.Vertical);
                        // The triangular blend puts the end colour at the vertical middle and the
                        // start colour at both edges.
                        b.SetBlendTriangularShape(0.5f);
                        g.FillRectangle(b, 4, 4 + i * 12, 42, 11);
                        b.Dispose();
                    }
                }
                else
                {
                    var b = new LinearGradientBrush(new Rectangle(4, 4, 42, 35),
                        Color.FromArgb(255, colorBack), Color.FromArgb(200, colorBack), LinearGradientMode.Vertical);
                    b.SetBlendTriangularShape(0.5f);
                    g.FillRectangle(b, 4, 4, 42, 35);
                    b.Dispose();
                }
            }
            else
            {
                if (CDDif)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        var b = new LinearGradientBrush(new Rectangle(4, 4 + i * 12, 42, 11),
                            Color.FromArgb(60, colorBack), Color.FromArgb(30, colorBack), LinearGradientMode.Vertical);
                        b.SetBlendTriangularShape(0.5f);

                        g.FillRectangle(b, 4, 4 + i * 12, 42, 11);
                        b.Dispose();
                    }
                }
                else
                {
                    var b = new LinearGradientBrush(new Rectangle(4, 4, 42, 35),
                            Color.FromArgb(60, colorBack), Color.FromArgb(30, colorBack), LinearGradientMode.Vertical);
                    b.SetBlendTriangularShape(0.5f);

                    g.FillRectangle(b, 4, 4, 42, 35);
                    b.Dispose();
                }
            }

            string ileft = haveItemLeft ? "/img/item_left_off.jpg" : 
                "/img/item_left_on.jpg";
            string iright = haveItemRight ? "/img/item_right_off.jpg" : 
                "/img/item_right_on.jpg";
            ileft = config.static_path + ileft;
            iright = config.static_path + iright;

            Image imgLeft = Image.FromFile(ileft), imgRight = Image.FromFile(iright);
            g.DrawImage(imgLeft, 
                new Rectangle(4, 41, 20, 16));
            g.DrawImage(imgRight,
                new Rectangle(26, 41, 20, 16));
            imgLeft.Dispose();
            imgRight.Dispose();
            BackColor.Dispose();
            g.Dispose();

            return img;
        }
    }
}
