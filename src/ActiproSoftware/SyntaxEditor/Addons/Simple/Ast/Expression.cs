namespace ActiproSoftware.SyntaxEditor.Addons.Simple.Ast
{

	/// <summary>
	/// Provides the base class for a Simple language expression.
	/// </summary>
	public abstract class Expression : AstNode
	{

		#region Constructors/Destructors

		protected Expression()
		{
		}

		protected Expression(TextRange textRange) : base(textRange)
		{
		}

		#endregion

	}

}
