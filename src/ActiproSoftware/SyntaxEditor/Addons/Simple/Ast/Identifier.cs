namespace ActiproSoftware.SyntaxEditor.Addons.Simple.Ast
{

	/// <summary>
	/// Represents a Simple language identifier: a function, parameter or variable name.
	/// </summary>
	public class Identifier : AstNode
	{

		private string text;

		#region Constructors/Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Identifier"/> class.
		/// </summary>
		/// <param name="text">The text of the identifier.</param>
		/// <param name="textRange">The range of text spanned by the <see cref="AstNode"/>.</param>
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

		/// <summary>
		/// Gets the <see cref="SimpleNodeType"/> that identifies the specific node type.
		/// </summary>
		public override SimpleNodeType NodeType
		{
			get { return SimpleNodeType.Identifier; }
		}

		/// <summary>
		/// Gets the display text of the node.
		/// </summary>
		public override string DisplayText
		{
			get { return this.text; }
		}

		#endregion

	}

}
