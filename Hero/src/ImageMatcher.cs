/*
 * Identifies a hero portrait by comparing it with every PNG in config.hero_path using an average
 * hash. Each reference is cropped to 51x36, starting 5 pixels in for left-side slots or 10 for
 * right-side slots. Both images are then shrunk to a 17x12 grayscale thumbnail and thresholded at
 * their mean, and the score is the share of matching bits. The best file name scoring above 0.41
 * wins; if none does, the result is an empty string.
 */
using System;
using System.Drawing;
using System.IO;

namespace Hero
{
    [Serializable]
    public class ImageMatcher
    {
        public static string findHero(Image CutImage,bool left, int index)
        {
            string[] files = Directory.GetFiles(config.hero_path, "*.png");
            // Starting the maximum at 0.41 makes it the threshold: only a strictly higher score
            // can win, and on a tie the file seen first is kept.
            float maxHash = 0.41f;
            string maxHashName = "";
            foreach (var v in files)
            {
                Image readyimg = new Bitmap(51, 36);
                Rectangle rect;
                if (left)
                {
                    rect=new Rectangle(5, 0, 51, 36);
                }else{
                    rect=new Rectangle(10, 0, 51, 36);
                }
                
                Image heroImg = Image.FromFile(v);
                Graphics g = Graphics.FromImage(readyimg);
                g.DrawImage(heroImg,
                        new Rectangle(0, 0, 51, 36), rect,
                        GraphicsUnit.Pixel);
                g.Dispose();
                heroImg.Dispose();
                float s = compareHash(CutImage, readyimg);
                readyimg.Dispose();
                if (s > maxHash)
                {
                    maxHash = s;
                    maxHashName = Path.GetFileNameWithoutExtension(v);
                }
            }
            return maxHashName;
        }

        /// <summary>
        /// Returns 0 if hashing either image throws. Both hashes use the default 17x12 size, giving
        /// 204 entries, so 150 matching entries score about 0.735.
        /// </summary>
        public static float compareHash(Image a, Image b)
        {
            bool[] hasha, hashb;
            try
            {
                hasha = getHash(a);
                hashb = getHash(b);

            }
            catch (Exception e)
            {
                Console.WriteLine("compareHash:" + e.Message);
                return 0.0f;
            }

            float len = hasha.Length;
            float equ = 0.0f;


            for (int i = 0; i < len; i++)
            {
                if (hasha[i] == hashb[i]) equ++;
            }
            return equ / len;
        }

        public static bool[] getHash(Image img, int width = 17, int height = 12)
        {
            Image small = img.GetThumbnailImage(width, height,
               new Image.GetThumbnailImageAbort(() => { return false; }), IntPtr.Zero);

            Bitmap thumBitmap = new Bitmap(small);

            //把图片灰度处理,并保存每个像素点的灰度信息  
            byte[] arr = new byte[small.Width * small.Height];
            // Pixels are stored row by row at index h * width + w, so both images line up entry
            // for entry.
            for (int w = 0; w < small.Width; w++)
            {
                for (int h = 0; h < small.Height; h++)
                {
                    Color originalColor = thumBitmap.GetPixel(w, h);

                    //获得每个点的灰度值
                    byte value = (byte)((originalColor.R * 30 + originalColor.G * 59 + originalColor.B * 11)
                        / 100);
                    arr[h * small.Width + w] = value;
                }
            }
            thumBitmap.Dispose();
            small.Dispose();
            int avg = 0;
            for (int i = 0; i < arr.Length; i++)
            {
                avg += arr[i];
            }
            // The mean uses integer division, and a pixel equal to it counts as true: a pixel of
            // 100 against a mean of 100 is true.
            byte pinjun = Convert.ToByte(avg / arr.Length);
            bool[] avg_bool = new bool[arr.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] < pinjun)
                {
                    avg_bool[i] = false;
                }
                else
                {
                    avg_bool[i] = true;
                }
            }
            return avg_bool;
        }
    }
}
