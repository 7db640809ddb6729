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
		/// <param name="node">The node.</param>
		/// <returns><see langword="true"/> to visit the node's children; otherwise, <see langword="false"/>.</returns>
		public virtual bool OnVisiting(AstNode node)
		{
			return true;
		}

		/// <summary>
		/// Called after a node and its children are visited.
		/// </summary>
		/// <param name="node">The node.</param>
		public virtual void OnVisited(AstNode node)
		{
		}

		#endregion

	}

}
