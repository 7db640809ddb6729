/*
 * Splits Simple source into tokens one at a time. GetNextTokenID picks the token kind from the
 * character at the offset and the one after it, scans to the token's end, and returns the ID with
 * its length. Words go through GetKeywordID, whose matching depends on the case flag fixed at
 * construction.
 */
namespace ActiproSoftware.SyntaxEditor.Addons.Simple
{

	/// <summary>
	/// Reads the tokens of the Simple language.
	/// </summary>
	public class SimpleLexicalParser : IMergableLexicalParser
	{

		private bool caseSensitive;

		#region Constructors/Destructors

		public SimpleLexicalParser(bool caseSensitive)
		{
			this.caseSensitive = caseSensitive;
		}

		#endregion

		#region IMergableLexicalParser Implementation

		/// <summary>
		/// Reads the token at an offset.
		/// </summary>
		public int GetNextTokenID(string text, int offset, out int length)
		{
			int end = offset;
			char ch = text[offset];
			// At the last character, next is '\0', so the two-character checks fail without
			// reading past the text.
			char next = (offset + 1 < text.Length) ? text[offset + 1] : '\0';
			int tokenID = SimpleTokenID.Invalid;
			if ((ch == ' ') || (ch == '\t'))
			{
				while ((end < text.Length) && ((text[end] == ' ') || (text[end] == '\t')))
					end++;
				tokenID = SimpleTokenID.Whitespace;
			}
			else if ((ch == '\r') || (ch == '\n'))
			{
				// "\r\n" makes one terminator of length 2; a lone '\r' or '\n' has length 1.
				end += ((ch == '\r') && (next == '\n')) ? 2 : 1;
				tokenID = SimpleTokenID.LineTerminator;
			}
			else if ((ch == '/') && (next == '/'))
			{
				while ((end < text.Length) && (text[end] != '\r') && (text[end] != '\n'))
					end++;
				tokenID = SimpleTokenID.SingleLineComment;
			}
			else if ((ch == '/') && (next == '*'))
			{
				int close = text.IndexOf("*/", offset + 2, System.StringComparison.Ordinal);
				end = (close == -1) ? text.Length : close + 2;
				tokenID = SimpleTokenID.MultiLineComment;
			}
			else if (char.IsDigit(ch))
			{
				// "12ab" reads as Number "12"; the next call reads "ab" as a word.
				while ((end < text.Length) && char.IsDigit(text[end]))
					end++;
				tokenID = SimpleTokenID.Number;
			}
			else if (char.IsLetter(ch) || (ch == '_'))
			{
				while ((end < text.Length) && (char.IsLetterOrDigit(text[end]) || (text[end] == '_')))
					end++;
				// With caseSensitive false, "Var" is lowered to "var" and gives Var; with it true,
				// "Var" gives Identifier.
				tokenID = this.GetKeywordID(text.Substring(offset, end - offset));
			}
			else
			{
				end++;
				switch (ch)
				{
					case '{': tokenID = SimpleTokenID.OpenCurlyBrace; break;
					case '}': tokenID = SimpleTokenID.CloseCurlyBrace; break;
					case '(': tokenID = SimpleTokenID.OpenParenthesis; break;
					case ')': tokenID = SimpleTokenID.CloseParenthesis; break;
					case ',': tokenID = SimpleTokenID.Comma; break;
					case ';': tokenID = SimpleTokenID.SemiColon; break;
					case '+': tokenID = SimpleTokenID.Addition; break;
					case '-': tokenID = SimpleTokenID.Subtraction; break;
					case '*': tokenID = SimpleTokenID.Multiplication; break;
					case '/': tokenID = SimpleTokenID.Division; break;
					case '=':
						if (next == '=')
							end++;
						tokenID = (next == '=') ? SimpleTokenID.Equality : SimpleTokenID.Assignment;
						break;
					// A lone '!' matches no case, so tokenID stays Invalid.
					case '!':
						if (next == '=')
						{
							end++;
							tokenID = SimpleTokenID.Inequality;
						}
						break;
				}
			}
			// Invalid tokens always report length 0, even though end has moved past the character.
			length = (tokenID == SimpleTokenID.Invalid) ? 0 : end - offset;
			return tokenID;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Gets the ID of a word: a keyword's ID or <see cref="SimpleTokenID.Identifier"/>.
		/// </summary>
		private int GetKeywordID(string word)
		{
			switch (this.caseSensitive ? word : word.ToLowerInvariant())
			{
				case "function": return SimpleTokenID.Function;
				case "return": return SimpleTokenID.Return;
				case "var": return SimpleTokenID.Var;
			}
			return SimpleTokenID.Identifier;
		}

		#endregion

	}

}
