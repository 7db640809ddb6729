namespace ActiproSoftware.SyntaxEditor.Addons.Simple
{
	using System.Reflection;

	/// <summary>
	/// Contains the token IDs of the Simple language.
	/// </summary>
	public class SimpleTokenID
	{

		#region Token IDs

		public const int Invalid				= 0;
		public const int DocumentEnd			= 1;
		public const int Whitespace				= 4;
		public const int LineTerminator			= 5;
		public const int SingleLineComment		= 6;
		public const int MultiLineComment		= 7;
		public const int Number					= 8;
		public const int Identifier				= 9;
		public const int Function				= 11;
		public const int Return					= 12;
		public const int Var					= 13;
		public const int OpenCurlyBrace			= 16;
		public const int CloseCurlyBrace		= 17;
		public const int OpenParenthesis		= 18;
		public const int CloseParenthesis		= 19;
		public const int Comma					= 20;
		public const int SemiColon				= 21;
		public const int Addition				= 22;
		public const int Subtraction			= 23;
		public const int Multiplication			= 24;
		public const int Division				= 25;
		public const int Assignment				= 26;
		public const int Equality				= 27;
		public const int Inequality				= 28;

		#endregion

		#region Methods

		/// <summary>
		/// Gets the key of a token ID (the name of its constant, such as "Function"), or <see langword="null"/> for an unknown ID.
		/// </summary>
		public static string GetTokenKey(int tokenID)
		{
			foreach (FieldInfo field in typeof(SimpleTokenID).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				if ((int)field.GetValue(null) == tokenID)
					return field.Name;
			}
			return null;
		}

		#endregion

	}

}
