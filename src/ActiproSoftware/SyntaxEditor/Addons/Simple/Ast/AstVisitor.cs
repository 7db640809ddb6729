namespace ActiproSoftware.SyntaxEditor.Addons.Simple.Ast
{

	/// <summary>
	/// Visits the nodes of a Simple language parse tree; derive from it and override the calls you need.
	/// </summary>
	public class AstVisitor
	{

		#region Methods

		/// <summary>
		/// Called before a node and its children are visited.
		/// </summary>
		public virtual bool OnVisiting(AstNode node)
		{
			return true;
		}

		/// <summary>
		/// Called after a node and its children are visited.
		/// </summary>
		public virtual void OnVisited(AstNode node)
		{
		}

		#endregion

	}

}
