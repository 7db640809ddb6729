// Stand-in for Actipro SyntaxEditor 4: a range of document offsets and a line/character position.
namespace ActiproSoftware.SyntaxEditor
{
    public struct TextRange
    {
        private readonly int startOffset;
        private readonly int endOffset;

        public TextRange(int offset) : this(offset, offset) { }

        public TextRange(int startOffset, int endOffset)
        {
            this.startOffset = startOffset;
            this.endOffset = endOffset;
        }

        public static TextRange Deleted => new TextRange(-1, -1);

        public bool IsDeleted => startOffset < 0;

        public int StartOffset => startOffset;

        public int EndOffset => endOffset;

        /// <summary>The offset of the first character, whichever end the range was made from.</summary>
        public int FirstOffset => System.Math.Min(startOffset, endOffset);

        public int LastOffset => System.Math.Max(startOffset, endOffset);

        public int Length => LastOffset - FirstOffset;

        public bool Contains(int offset) => offset >= FirstOffset && offset < LastOffset;

        public override string ToString() => "[" + startOffset + "-" + endOffset + ")";
    }

    /// <summary>A 0-based line and character.</summary>
    public struct DocumentPosition
    {
        public DocumentPosition(int line, int character)
        {
            Line = line;
            Character = character;
        }

        public int Line { get; }

        public int Character { get; }
    }
}
