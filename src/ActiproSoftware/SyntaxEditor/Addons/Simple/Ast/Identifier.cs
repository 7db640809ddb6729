namespace ActiproSoftware.SyntaxEditor.Addons.Simple.Ast
{

	/// <summary>
	/// Represents a Simple language identifier: a function, parameter or variable name.
	/// </summary>
	public class Identifier : AstNode
	{

		private string text;

		#region Constructors/Destructors

		public Identifier(string text, TextRange textRange) : base(textRange)
		{
			this.text = text;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the text of the identifier.
		/// </summary>
		public string Text
		{
			get { return this.text; }
		}

		public override SimpleNodeType NodeType
		{
			get { return SimpleNodeType.Identifier; }
		}

		public override string DisplayText
		{
			get { return this.text; }
		}

		#endregion

	}

}
