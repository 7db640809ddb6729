namespace ActiproSoftware.SyntaxEditor.Addons.Simple.Ast
{
	using ActiproSoftware.SyntaxEditor.ParserGenerator;
	using System;
	using System.Text;

	/// <summary>
	/// Represents a Simple language function declaration.
	/// </summary>
	public class FunctionDeclaration : AstNode, ICollapsibleNode, IOutliningNodeParseData
	{

		#region Static Members

		/// <summary>
		/// Children are stored by context ID in a single child list. The name, the body, and every
		/// parameter are told apart only by these values, so they must stay distinct.
		/// </summary>
		public const byte				BlockStatementContextID					= 5;
		public const byte				NameContextID							= 6;
		public const byte				ParameterContextID						= 7;
		/// <summary>
		/// Derived classes start their own context IDs here, after 7.
		/// </summary>
		protected const byte			FunctionDeclarationContextIDBase		= 8;

		#endregion

		/// <summary>
		/// -1 marks an offset the parser has not set. With no start offset the function is not
		/// collapsible.
		/// </summary>
		private int						blockEndOffset						= -1;
		private int						blockStartOffset					= -1;

		#region Constructors/Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="FunctionDeclaration"/> class.
		/// </summary>
		public FunctionDeclaration()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FunctionDeclaration"/> class.
		/// </summary>
		/// <param name="textRange">The range of text spanned by the <see cref="AstNode"/>.</param>
		public FunctionDeclaration(TextRange textRange) : base(textRange)
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Accepts the operation inside the <see cref="AstVisitor"/>.
		/// </summary>
		/// <param name="visitor">The <see cref="AstVisitor"/> whose logic is being applied.</param>
		protected override void AcceptCore(AstVisitor visitor)
		{
			// Call back to the visitor for specific methods
			//
			if (visitor.OnVisiting(this))
			{
				if (this.ChildNodeCount > 0)
					this.AcceptChildren(visitor, this.ChildNodes);
			}
			visitor.OnVisited(this);
		}

		#endregion

		#region ImageIndex Property

		/// <summary>
		/// Gets the index of the image in the <see cref="SyntaxEditor.ReflectionImageList"/> which represents this node.
		/// </summary>
		public override int ImageIndex
		{
			get { return 15; }
		}

		#endregion

		#region SimpleNodeType Property

		/// <summary>
		/// Gets the <see cref="SimpleNodeType"/> that identifies the specific node type.
		/// </summary>
		/// <value>The <see cref="SimpleNodeType"/> that identifies the specific node type.</value>
		public override SimpleNodeType NodeType
		{
			get { return SimpleNodeType.FunctionDeclaration; }
		}

		#endregion

		#region BlockStatementNode Property

		/// <summary>
		/// Gets or sets the <see cref="BlockStatement"/> node which is part of the function declaration.
		/// </summary>
		/// <value>The <see cref="BlockStatement"/> node which is part of the function declaration.</value>
		public BlockStatement BlockStatement
		{
			get { return this.GetChildNode(BlockStatementContextID) as BlockStatement; }
			set { this.ChildNodes.Replace(value, BlockStatementContextID); }
		}
		
		#endregion

		#region Name Property

		/// <summary>
		/// Gets or sets the name of the function.
		/// </summary>
		/// <value>The name of the function.</value>
		public Identifier Name
		{
			get { return this.GetChildNode(NameContextID) as Identifier; }
			set { this.ChildNodes.Replace(value, NameContextID); }
		}

		#endregion

		#region Parameters Property

		/// <summary>
		/// Gets a collection of parameters specified in the function declaration.
		/// </summary>
		/// <value>A collection of parameters specified in the function declaration.</value>
		public IAstNodeList Parameters
		{
			// A new wrapper is returned on every access. It is a live view of the children under
			// ParameterContextID, not a copy.
			get { return new AstNodeListWrapper(this, ParameterContextID); }
		}

		#endregion

		#region ICollapsibleNode Implementation

		/// <summary>
		/// Gets the ending offset of the collapsible text region.
		/// </summary>
		/// <value>The ending offset of the collapsible text region.</value>
		int ICollapsibleNode.EndOffset
		{
			get { return this.blockEndOffset; }
		}

		/// <summary>
		/// Gets a value indicating whether the node is a valid collapsible.
		/// </summary>
		/// <value><see langword="true"/> if the node is a valid collapsible; otherwise, <see langword="false"/>.</value>
		/// <remarks>This method is called a lot, and thus should not do any heavy logic.</remarks>
		bool ICollapsibleNode.IsCollapsible
		{
			// A missing end offset (-1) still counts as collapsible, so an unclosed body can fold.
			// For example, start 40 and end -1 gives true, while start 40 and end 40 gives false.
			get { return ((this.blockStartOffset != -1) && ((this.blockStartOffset < this.blockEndOffset) || (this.blockEndOffset == -1))); }
		}

		/// <summary>
		/// Gets the starting offset of the collapsible text region.
		/// </summary>
		/// <value>The starting offset of the collapsible text region.</value>
		int ICollapsibleNode.StartOffset
		{
			get { return this.blockStartOffset; }
		}

		#endregion

		#region IOutliningNodeParseData Members

		/// <summary>
		/// Returns a value indicating whether the indicator will be visible for the collapsible.
		/// </summary>
		/// <value><see langword="true"/> if the indicator will be visible for the collapsible; otherwise, <see langword="false"/>.</value>
		bool IOutliningNodeParseData.IndicatorVisible
		{
			get { return true; }
		}

		/// <summary>
		/// Gets a value indicating whether this node represents a language transition.
		/// </summary>
		/// <value><see langword="true"/> if this node represents a language transition; otherwise, <see langword="false"/>.</value>
		bool IOutliningNodeParseData.IsLanguageTransition
		{
			get { return false; }
		}

		/// <summary>
		/// Gets or sets the ending offset of the collapsible text region.
		/// </summary>
		/// <value>The ending offset of the collapsible text region.</value>
		public int BlockEndOffset
		{
			get { return this.blockEndOffset; }
			set { this.blockEndOffset = value; }
		}
		
		/// <summary>
		/// Gets or sets the starting offset of the collapsible text region.
		/// </summary>
		/// <value>The starting offset of the collapsible text region.</value>
		public int BlockStartOffset
		{
			get { return this.blockStartOffset; }
			set { this.blockStartOffset = value; }
		}

		#endregion

		#region DisplayText Property

		/// <summary>
		/// Gets a string that provides a <see cref="AstNode"/>-specific display text representation of the <see cref="AstNode"/> instance.
		/// </summary>
		/// <value>A string that provides a node-specific display text representation of the <see cref="AstNode"/> instance.</value>
		/// <remarks>The <see cref="DisplayText"/> property provides an opportunity for <see cref="AstNode"/>s which represent data to return
		/// a text value that reflects a parsed, syntactic value instead of the literal text from the token.</remarks>
		public override string DisplayText
		{
			get
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append("Function ");
				// Throws if the name child is missing, for instance when the parser has built a
				// node without one.
				stringBuilder.Append(this.Name.Text);
				stringBuilder.Append("(");
				IAstNodeList parameters = this.Parameters;
				for (int i = 0; i < parameters.Count; i++)
				{
					if (i > 0)
						stringBuilder.Append(", ");
					stringBuilder.Append(((Identifier)parameters[i]).Text);
				}
				stringBuilder.Append(")");
				return stringBuilder.ToString();
			}
		}

		#endregion

		#region NavigationOffset Property

		/// <summary>
		/// Gets the navigation offset, which is a location that identifies the logical start offset of the node.
		/// </summary>
		public override int NavigationOffset
		{
			get
			{
				Identifier name = this.Name;
				// Navigating to a function lands on its name when the name has a known position,
				// and otherwise on the start of the declaration.
				if ((name != null) && (name.HasStartOffset))
					return name.NavigationOffset;
				return base.NavigationOffset;
			}
		}

		#endregion

	}

}
