using System.Collections.Generic;

namespace FoundationLib.Elrinor.Rules
{
	/// <summary>
	/// Validates entities against rules.
	/// </summary>
	public interface IRuleValidator
	{
		IEnumerable<IRule> BrokenRules(object entity);
		bool IsValid(object entity);
		/// <summary>
		/// Tells whether any rules apply to the entity at all.
		/// </summary>
		bool IsValidatable(object entity);
	}
}
