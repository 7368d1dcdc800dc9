/*
 * Declares a validation rule's id, category, validity, involved logical fields and message
 * resource name.
 */
namespace FoundationLib.Elrinor.Rules
{
	/// <summary>
	/// Validation rule
	/// </summary>
	public interface IRule
	{
		string Category { get; }

		int Id { get; }

		bool IsValid { get; }

		string[] LogicalFieldsInvolved { get; }

		string MessageResourceName { get; }
	}
}
