/*
 * Turns a type name string into a new, default-constructed intervention result object. Create
 * builds a table from each known result type's full name to a factory lambda, looks the given name
 * up and invokes the match. Any name missing from the table yields a plain
 * AbstractInterventionResult rather than null or an exception.
 */
using System;
using System.Collections.Generic;

namespace Shared.MivaLin.Model.Ceators
{
    public class InterventionResultCreator : IDeserializableCreator<AbstractInterventionResult>
    {
        /// <summary>
        /// Virtual, so a subclass can override it to recognize further names. The table is rebuilt
        /// on every call, and every call returns a fresh object.
        /// </summary>
        public virtual IDeserializable<AbstractInterventionResult> Create(string className)
        {
            // Keys are Type.FullName values, namespace included, and the dictionary's default
            // comparer matches them case-sensitively and ordinally. A short name such as
            // MessageInterventionResult on its own finds no entry. A repeated key would make this
            // initializer throw at run time.
            Dictionary<string, Func<AbstractInterventionResult>> creators = new Dictionary<string, Func<AbstractInterventionResult>>()
            {
                { typeof(MessageInterventionResult).FullName, () => new MessageInterventionResult() },
                { typeof(AgeRestrictionApprovalInterventionResult).FullName, () => new AgeRestrictionApprovalInterventionResult() },
                { typeof(PackageInterventionResult).FullName, () => new PackageInterventionResult() },
                { typeof(OperatorApprovalInterventionResult).FullName, () => new OperatorApprovalInterventionResult() },
                { typeof(SecurityTagRemovalInterventionResult).FullName, () => new SecurityTagRemovalInterventionResult() },
                { typeof(ItemNotFoundInterventionResult).FullName, () => new ItemNotFoundInterventionResult() },
                { typeof(CustomerNotFoundInterventionResult).FullName, () => new CustomerNotFoundInterventionResult() },
                { typeof(ItemUnknownErrorInterventionResult).FullName, () => new ItemUnknownErrorInterventionResult() },
                { typeof(ProblematicItemsInterventionResult).FullName, () => new ProblematicItemsInterventionResult() },
                { typeof(NotificationInterventionResult).FullName, () => new NotificationInterventionResult() },
                { typeof(ItemExpiredInterventionResult).FullName, () => new ItemExpiredInterventionResult() },
                { typeof(TrackedShopperInterventionResult).FullName, () => new TrackedShopperInterventionResult() },
                { typeof(RiskyItemApprovalInterventionResult).FullName, () => new RiskyItemApprovalInterventionResult() },
                { typeof(AbstractInterventionResult).FullName, () => new AbstractInterventionResult() },
                { typeof(ScanningErrorsInterventionResult).FullName, () => new ScanningErrorsInterventionResult() },
                { typeof(MarkdownItemInterventionResult).FullName, () => new MarkdownItemInterventionResult() }
            };
            // Unknown names fall back to the base type, which is also listed as an entry.
            return creators.ContainsKey(className) ?
                creators[className].Invoke() : new AbstractInterventionResult();
        }
    }
}
