namespace ActiproSoftware.SyntaxEditor.Addons.Simple
{
	using ActiproSoftware.SyntaxEditor.ParserGenerator;

	/// <summary>
	/// Hands the <see cref="SimpleSemanticParser"/> the significant tokens of a Simple document.
	/// </summary>
	public class SimpleRecursiveDescentLexicalParser : RecursiveDescentLexicalParser
	{

		#region Constructors/Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SimpleRecursiveDescentLexicalParser"/> class.
		/// </summary>
		/// <param name="language">The <see cref="SimpleSyntaxLanguage"/> that lexed the text.</param>
		/// <param name="manager">The <see cref="MergableLexicalParserManager"/> holding the text and its tokens.</param>
		public SimpleRecursiveDescentLexicalParser(SimpleSyntaxLanguage language, MergableLexicalParserManager manager) : base(manager)
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns whether the semantic parser sees a token: whitespace, line terminators and comments are skipped.
		/// </summary>
		/// <param name="token">The <see cref="IToken"/> to examine.</param>
		/// <returns><see langword="true"/> if the token is significant; otherwise, <see langword="false"/>.</returns>
		protected override bool IsSignificant(IToken token)
		{
			return (token.ID < SimpleTokenID.Whitespace) || (token.ID > SimpleTokenID.MultiLineComment);
		}

		#endregion

	}

}
