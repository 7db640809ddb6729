// Stand-in for Actipro SyntaxEditor 4: the font drop-down list and the highlighting style preview of the style editor.
using System;
using System.Drawing;
using System.Windows.Forms;
using ActiproSoftware.ComponentModel;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>A drop-down list of the installed font families.</summary>
    public class FontDropDownList : ComboBox
    {
        public FontDropDownList()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Sorted = true;
            foreach (FontFamily family in FontFamily.Families)
            {
                using (family)
                    Items.Add(new FontFamilyData(family.Name));
            }
        }

        public class FontFamilyData
        {
            internal FontFamilyData(string name)
            {
                Name = name;
            }

            public string Name { get; }

            public override string ToString() => Name;
        }
    }

    /// <summary>Draws sample text (its Text, else a default) in its Font and the colours, bold, italic and underline of a highlighting style.</summary>
    public class TextStylePreview : Control
    {
        private HighlightingStyle highlightingStyle;

        public TextStylePreview()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public HighlightingStyle HighlightingStyle
        {
            get { return highlightingStyle; }
            set { highlightingStyle = value; Invalidate(); }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            Invalidate();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            HighlightingStyle style = highlightingStyle;
            Color back = style != null && !style.BackColor.IsEmpty ? style.BackColor : SystemColors.Window;
            Color fore = style != null && !style.ForeColor.IsEmpty ? style.ForeColor : SystemColors.WindowText;
            FontStyle fontStyle = FontStyle.Regular;
            if (style != null && style.Bold == DefaultableBoolean.True) fontStyle |= FontStyle.Bold;
            if (style != null && style.Italic == DefaultableBoolean.True) fontStyle |= FontStyle.Italic;
            if (style != null && style.UnderlineStyle != HighlightingStyleLineStyle.None) fontStyle |= FontStyle.Underline;
            e.Graphics.Clear(back);
            Font font;
            try
            {
                font = new Font(Font, fontStyle);
            }
            catch (ArgumentException)
            {
                font = new Font(Font, FontStyle.Regular);
            }
            using (font)
                TextRenderer.DrawText(e.Graphics, string.IsNullOrEmpty(Text) ? "AaBbCcXxYyZz 0123" : Text, font, ClientRectangle, fore, back, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }
}
