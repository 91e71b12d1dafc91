/*
 * Describes a named clickable rectangle that registers itself under its id with
 * WindowC.getInstance() when constructed, and raises OnClick with itself as sender each time click
 * is called.
 */
using System;
using System.Drawing;

namespace Hero
{
    public class ClickRect
    {

        WindowC win = null;
        public Point TopLeft, BottomRight;
        public string id;

        public ClickRect(string id, Point p1, Point p2)
        {
            this.TopLeft = p1;
            this.BottomRight = p2;
            this.id = id;
            win = WindowC.getInstance();
            win.addClick(id, this);
        }

        public void click()
        {
            setClick();
        }

        public event EventHandler OnClick;
        protected void setClick()
        {
            // The event arguments are always null, so handlers must identify the click through the
            // sender.
            if (OnClick != null) OnClick(this, null);
        }
    }
}
