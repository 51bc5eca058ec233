/*
 * Bundles two delegates that are set once in the constructor: one takes a Department and a double,
 * and the other takes an action handler, a flag and an outcome callback.
 */
using System;

namespace Shared {
    public class DepartmentItemAction {
        public Action<Department, double> departmentOnConfirm { get; }
        public Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> ExecuteActionHandlerAsync { get; }

        public DepartmentItemAction(Action<Department, double> departmentOnConfirm, Action<IActionHandlerBase, bool, Action<ActionHandlerOutcome>> executeActionHandlerAsync) {
            this.departmentOnConfirm = departmentOnConfirm;
            ExecuteActionHandlerAsync = executeActionHandlerAsync;
        }
    }
}
