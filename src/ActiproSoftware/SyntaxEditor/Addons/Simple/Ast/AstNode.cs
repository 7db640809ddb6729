namespace ActiproSoftware.SyntaxEditor.Addons.Simple.Ast
{
	using ActiproSoftware.SyntaxEditor.ParserGenerator;

	/// <summary>
	/// Provides the base class for a node of a Simple language parse tree.
	/// </summary>
	public abstract class AstNode : AstNodeBase
	{

		#region Constructors/Destructors

		protected AstNode()
		{
		}

		protected AstNode(TextRange textRange) : base(textRange)
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Accepts the operation of an <see cref="AstVisitor"/> on this node and its descendants.
		/// </summary>
		public void Accept(AstVisitor visitor)
		{
			this.AcceptCore(visitor);
		}

		/// <summary>
		/// Accepts the operation inside the <see cref="AstVisitor"/>.
		/// </summary>
		protected virtual void AcceptCore(AstVisitor visitor)
		{
			if (visitor.OnVisiting(this))
				this.AcceptChildren(visitor, this.ChildNodes);
			visitor.OnVisited(this);
		}

		/// <summary>
		/// Makes each node of a child list accept the <see cref="AstVisitor"/>.
		/// </summary>
		protected void AcceptChildren(AstVisitor visitor, AstNodeList childNodes)
		{
			foreach (AstNode childNode in childNodes)
				childNode.Accept(visitor);
		}

		#endregion

		#region NodeType Property

		/// <summary>
		/// Gets the <see cref="SimpleNodeType"/> that identifies the specific node type.
		/// </summary>
		public abstract SimpleNodeType NodeType { get; }

		#endregion

	}

}
