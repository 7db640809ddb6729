namespace ActiproSoftware.SyntaxEditor.Addons.Simple
{

	/// <summary>
	/// Represents a token of the Simple language.
	/// </summary>
	public class SimpleToken : MergableToken
	{

		#region Constructors/Destructors

		public SimpleToken(int startOffset, int length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData)
			: base(startOffset, length, lexicalParseFlags, parentToken, lexicalParseData)
		{
		}

		#endregion

	}

}
