/*
 * One overlay per process, built on the first getInstance call. OnLoad scales the screenshot to a
 * 1080-pixel-high design image, builds ten heroes from it and starts a one-second timer; each tick
 * advances every hero and re-renders. Rendering frees the previous tiles, asks each hero for its
 * tile and any skill icon, then invalidates so OnPaint draws them. A click is matched against the
 * registered areas, the first hit acts, and the view is re-rendered.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Capture;

namespace Hero
{
    /// <summary>
    /// The overlay: a borderless window over the primary screen. On load it takes a picture of the
    /// screen, in place of the game frame that the capture library gives, shows it as background
    /// and paints a tile per hero over it. Click areas are kept by id and place, so the latest render
    /// of both rows replaces the earlier ones.
    /// </summary>
    public class WindowC : Form
    {
        private static WindowC instance = null;
        private Dictionary<string, ClickRect> clicks = new Dictionary<string, ClickRect>();
        private List<Hero> heros = new List<Hero>();
        private List<Avator> avators = new List<Avator>();
        private Rectangle screen = Screen.PrimaryScreen.Bounds;
        /// <summary>
        /// Screen height over 1080, used to scale tiles back to the real screen: 1440 gives about
        /// 1.333, and 1080 gives 1.
        /// </summary>
        private float bit = 1f;
        private Timer timer = new Timer();

        public static WindowC getInstance()
        {
            if (instance == null)
            {
                instance = new WindowC();
            }
            return instance;
        }

        private WindowC()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Bounds = screen;
            DoubleBuffered = true;
        }

        public void addClick(string id, ClickRect rect)
        {
            // The point's text is part of the key, e.g. the id followed by "{X=544,Y=88}".
            clicks[id + rect.TopLeft] = rect;
        }

        public void click(Point p)
        {
            foreach (ClickRect cr in clicks.Values)
            {
                // Contains treats right and bottom as exclusive, so a point exactly on BottomRight
                // misses.
                if (Rectangle.FromLTRB(cr.TopLeft.X, cr.TopLeft.Y, cr.BottomRight.X, cr.BottomRight.Y).Contains(p))
                {
                    cr.click();
                    break;
                }
            }
            // Renders after every click, hit or miss.
            render();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Bitmap shot = new Bitmap(screen.Width, screen.Height);
            Graphics.FromImage(shot).CopyFromScreen(screen.Location, Point.Empty, screen.Size);
            BackgroundImage = shot;
            bit = screen.Height / 1080f;
            // On a 2560x1440 screen bit is 1.333 and the design image is 1920x1080, so heroes are
            // found in 1080p coordinates.
            Bitmap design = new Bitmap(shot, (int)(screen.Width / bit), 1080);
            for (int i = 0; i < 5; i++)
            {
                heros.Add(new Hero(i, true, design));
                heros.Add(new Hero(i, false, design));
            }
            timer.Interval = 1000;
            timer.Tick += secondsTick;
            timer.Start();
            render();
        }

        private void secondsTick(object sender, EventArgs e)
        {
            foreach (Hero h in heros)
            {
                h.SecondsTask();
            }
            render();
        }

        private void render()
        {
            foreach (Avator a in avators)
            {
                // Each render makes new images, so the old ones are freed before the list is
                // cleared.
                a.image.Dispose();
            }
            avators.Clear();
            foreach (Hero h in heros)
            {
                // The running count is the tile index, so hero tiles and skill icons share one
                // sequence.
                avators.Add(h.getAvator(avators.Count, bit, screen.Width));
                if (h.HeroInfo != null && h.HeroInfo.skill_icon != null)
                {
                    avators.Add(h.getSkillIcon(avators.Count, bit, screen.Width));
                }
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (Avator a in avators)
            {
                e.Graphics.DrawImage(a.image, a.x, a.y, a.width, a.height);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            click(e.Location);
        }
    }
}
