namespace ActiproSoftware.SyntaxEditor.Addons.Simple.Ast
{

	/// <summary>
	/// Provides the base class for a Simple language expression.
	/// </summary>
	public abstract class Expression : AstNode
	{

		#region Constructors/Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Expression"/> class.
		/// </summary>
		protected Expression()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Expression"/> class.
		/// </summary>
		/// <param name="textRange">The range of text spanned by the <see cref="AstNode"/>.</param>
		protected Expression(TextRange textRange) : base(textRange)
		{
		}

		#endregion

	}

}
