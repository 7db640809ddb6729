namespace ActiproSoftware.SyntaxEditor.Addons.Simple
{

	/// <summary>
	/// Represents a token of the Simple language.
	/// </summary>
	public class SimpleToken : MergableToken
	{

		#region Constructors/Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SimpleToken"/> class.
		/// </summary>
		/// <param name="startOffset">The starting offset of the token.</param>
		/// <param name="length">The length of the token.</param>
		/// <param name="lexicalParseFlags">The <see cref="LexicalParseFlags"/> of the token.</param>
		/// <param name="parentToken">The parent <see cref="IToken"/>, if any.</param>
		/// <param name="lexicalParseData">The lexical state and ID of the token.</param>
		public SimpleToken(int startOffset, int length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData)
			: base(startOffset, length, lexicalParseFlags, parentToken, lexicalParseData)
		{
		}

		#endregion

	}

}
