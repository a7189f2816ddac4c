/*
 * A flat, borderless button that shows a normal picture and swaps to a highlighted one while the
 * pointer is over it. The constructor styles it, loads the default pictures and hooks the three
 * mouse handlers that switch Image between them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


namespace Norrivex
{
    public class Button2State : Button
    {
        public Image Image_NORMAL;
        public Image Image_SEL;
        public Button2State()
        {
            InitializeComponent();
            InitializeOther();
        }
        private void InitializeComponent()
        {
            Cursor = Cursors.Hand;
            FlatAppearance.BorderSize = 0;
            FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            FlatStyle = FlatStyle.Flat;
            Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        }

        private void InitializeOther()
        {
            Image_NORMAL = Properties.Resources.download;
            Image = Image_NORMAL;
            Image_SEL = Properties.Resources.download_SEL;

            MouseEnter += B2_MouseEnter;
            MouseLeave += B2_MouseLeave;
            MouseDown += B2_MouseDown;
        }

        private void B2_MouseEnter(object sender, EventArgs e)
        {
            this.Image = Image_SEL;
        }

        private void B2_MouseLeave(object sender, EventArgs e)
        {
            this.Image = Image_NORMAL;
        }

        private void B2_MouseDown(object sender, EventArgs e)
        {
            // Pressing restores the normal picture even while the pointer stays over the button;
            // the highlight comes back only on the next MouseEnter.
            this.Image = Image_NORMAL;
        }

        /// <summary>
        /// The normal picture shows at once, even under the pointer.
        /// </summary>
        public void SetImages(Image image, Image imageSel)
        {
            Image_NORMAL = image;
            Image_SEL = imageSel;
            this.Image = image;
        }
    }
}
