// Stand-in for the maker's PowerLanguage editor library: a button that picks a colour.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace PowerLanguage.Editor.windows
{
    public class ColorButton : Button
    {
        private Color color;

        public ColorButton(Image image)
        {
            Image = image;
            ImageAlign = ContentAlignment.MiddleLeft;
        }

        public event EventHandler ColorChanged;

        public Color Color
        {
            get { return color; }
            set { color = value; Invalidate(); }
        }

        /// <summary>Where the colour dialog opens, in screen coordinates.</summary>
        public Point ColorDlgPos { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (var dialog = new ColorDialog { Color = Color, FullOpen = true })
            {
                // Mono's colour dialog is a managed form kept in CommonDialog.form; Windows' native one has no such field and places itself.
                var form = typeof(CommonDialog).GetField("form", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(dialog) as Form;
                if (form != null)
                {
                    form.StartPosition = FormStartPosition.Manual;
                    form.Location = ColorDlgPos;
                }
                if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
                    return;
                Color = dialog.Color;
            }
            ColorChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var left = Image != null ? Image.Width + 6 : 4;
            var swatch = new Rectangle(left, 4, Width - left - 4, Height - 8);
            using (var brush = new SolidBrush(color))
                e.Graphics.FillRectangle(brush, swatch);
            e.Graphics.DrawRectangle(Pens.Black, swatch);
        }
    }
}
