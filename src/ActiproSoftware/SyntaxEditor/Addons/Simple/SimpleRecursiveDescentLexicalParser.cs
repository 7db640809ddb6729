namespace ActiproSoftware.SyntaxEditor.Addons.Simple
{
	using ActiproSoftware.SyntaxEditor.ParserGenerator;

	/// <summary>
	/// Hands the <see cref="SimpleSemanticParser"/> the significant tokens of a Simple document.
	/// </summary>
	public class SimpleRecursiveDescentLexicalParser : RecursiveDescentLexicalParser
	{

		#region Constructors/Destructors

		public SimpleRecursiveDescentLexicalParser(SimpleSyntaxLanguage language, MergableLexicalParserManager manager) : base(manager)
		{
		}

		#endregion

		#region Methods

		protected override bool IsSignificant(IToken token)
		{
			return (token.ID < SimpleTokenID.Whitespace) || (token.ID > SimpleTokenID.MultiLineComment);
		}

		#endregion

	}

}
