/*
 * Base for validation rules that carry an id, a message resource name, an optional category and a
 * list of logical field names. Subclasses decide IsValid, and CollectBrokenRules gathers the rules
 * that fail.
 */
namespace FoundationLib.Elrinor.Rules {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public abstract class RuleBase : IRule
    {
        private string category;

        private int id;
        /// <summary>
        /// AddLogicalFieldInvolved keeps it free of case-insensitive duplicates; it is exposed only
        /// as a copy.
        /// </summary>
        private List<string> logicalFieldsInvolved;
        private string messageResourceName;

        protected RuleBase()
        {
            logicalFieldsInvolved = new List<string>();
        }

        protected RuleBase(int id, string messageResourceName)
            : this()
        {
            this.id = id;
            this.messageResourceName = messageResourceName;
        }

        protected RuleBase(int id, string messageResourceName, string category) : this(id, messageResourceName)
        {
            this.category = category;
        }

        public void AddLogicalFieldInvolved(string field)
        {
            // Compares using the current culture and ignoring case, so adding Name after name does
            // nothing.
            if (!logicalFieldsInvolved.Any(x => x.Equals(field, StringComparison.CurrentCultureIgnoreCase)))
                logicalFieldsInvolved.Add(field);
        }

        public string Category
        {
            get
            {
                return category;
            }
        }

        public void ClearLogicalFieldsInvolved()
        {
            logicalFieldsInvolved.Clear();
        }

        /// <summary>
        /// Appends each non-null rule whose IsValid is false to result, keeping the entries already
        /// there, and returns how many were appended.
        /// </summary>
        public static int CollectBrokenRules(IList<IRule> result, IEnumerable<IRule> rules)
        {
            if (result == null)
                throw new ArgumentNullException("result");

            if (rules == null)
                throw new ArgumentNullException("rules");

            // Evaluated once, so the count is that of the rules appended.
            var brokenRules = rules.Where(x => x != null && !x.IsValid).ToList();

            foreach (var rule in brokenRules)
            {
                result.Add(rule);
            }

            return brokenRules.Count;
        }

        public int Id
        {
            get { return id; }
        }

        public abstract bool IsValid { get; }

        public string[] LogicalFieldsInvolved
        {
            // Returns a new array on each call, so changes to it do not reach the rule.
            get { return logicalFieldsInvolved.ToArray(); }
        }

        public string MessageResourceName
        {
            get
            {
                return messageResourceName;
            }
        }

        /// <summary>
        /// Uses exact, case-sensitive comparison, unlike the duplicate check when adding; after
        /// adding Name, removing name returns false.
        /// </summary>
        public bool RemoveLogicalFieldInvolved(string field)
        {
            return logicalFieldsInvolved.Remove(field);
        }
    }
}
