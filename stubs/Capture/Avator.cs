// Stand-in for Avator of the outside game-capture and in-game drawing library (Capture), which is
// not here: it only carries a picture and the place to draw it; WindowC paints it on its window.
using System.Drawing;

namespace Capture
{
    public class Avator
    {
        public int index;
        public int x, y, width, height;
        public Image image;

        public Avator(int index)
        {
            this.index = index;
        }
    }
}
