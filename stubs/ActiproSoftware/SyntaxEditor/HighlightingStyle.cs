// Stand-in for Actipro SyntaxEditor 4: how a token is drawn, and a language's styles.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using ActiproSoftware.ComponentModel;

namespace ActiproSoftware.SyntaxEditor
{
    public class HighlightingStyle
    {
        private string name;

        public HighlightingStyle(string key, string name, Color foreColor, Color backColor)
        {
            Key = key;
            this.name = name;
            ForeColor = foreColor;
            BackColor = backColor;
        }

        public string Key { get; }

        /// <summary>The display name (the key when none was given).</summary>
        public string Name
        {
            get { return name ?? Key; }
            set { name = value; }
        }

        /// <summary>Color.Empty: the editor's colour.</summary>
        public Color ForeColor { get; set; }

        public Color BackColor { get; set; }

        public DefaultableBoolean Bold { get; set; }

        public DefaultableBoolean Italic { get; set; }

        public HighlightingStyleLineStyle UnderlineStyle { get; set; }

        public HighlightingStyle Clone() => (HighlightingStyle)MemberwiseClone();

        public override string ToString() => Name;
    }

    public enum HighlightingStyleLineStyle
    {
        None,
        Solid
    }

    public class HighlightingStyleCollection : IEnumerable<HighlightingStyle>
    {
        private readonly SyntaxLanguage language;
        private readonly List<HighlightingStyle> items = new List<HighlightingStyle>();

        internal HighlightingStyleCollection(SyntaxLanguage language)
        {
            this.language = language;
        }

        public int Count => items.Count;

        public HighlightingStyle this[int index] => items[index];

        /// <summary>The style with the key, or null.</summary>
        public HighlightingStyle this[string key] => items.Find(s => s.Key == key);

        /// <summary>Adds the style, or puts it in the place of the style with the same key (lexical states using that one get the new one).</summary>
        public void Add(HighlightingStyle style)
        {
            int index = items.FindIndex(s => s.Key == style.Key);
            if (index < 0)
            {
                items.Add(style);
                return;
            }
            HighlightingStyle old = items[index];
            items[index] = style;
            foreach (ILexicalState state in language.LexicalStates)
            {
                if (state.DefaultHighlightingStyle == old)
                    state.DefaultHighlightingStyle = style;
            }
        }

        public IEnumerator<HighlightingStyle> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
