namespace ActiproSoftware.SyntaxEditor.Addons.Simple.Ast
{

	/// <summary>
	/// Identifies the type of a Simple language node.
	/// </summary>
	public enum SimpleNodeType
	{
		AssignmentStatement,
		BinaryOperatorExpression,
		BlockStatement,
		CompilationUnit,
		FunctionDeclaration,
		Identifier,
		InvocationExpression,
		NumberExpression,
		ReturnStatement,
		SimpleNameExpression,
		VariableDeclarationStatement,
	}

}
