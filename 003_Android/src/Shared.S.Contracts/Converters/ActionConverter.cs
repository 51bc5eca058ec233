/*
 * Converts actions between their contract form and their SmartAction model form, in both
 * directions. ActionNameConverter maps the three known action names one to one. ActionConverter
 * rebuilds each action from its name, reason and user: the name goes through ActionNameConverter
 * and the user through a UserConverter, both created once in its constructor. The list overloads
 * convert each element through the single-item overloads. A null contract list gives null, but a
 * null model list gives an empty list.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ActionNameConverter
    {
        public ActionName convert(ActionNameContract contract)
        {
            switch (contract)
            {
                case Contracts.Model.ActionNameContract.ValidationOverride:
                    return ActionName.ValidationOverride;
                case Contracts.Model.ActionNameContract.PriceOverride:
                    return ActionName.PriceOverride;
                case Contracts.Model.ActionNameContract.DepartmentSale:
                    return ActionName.DepartmentSale;
                // Any other contract value maps to ValidationOverride, so an unrecognised name is
                // never rejected.
                default:
                    return ActionName.ValidationOverride;
            }
        }

        public ActionNameContract convert(ActionName name)
        {
            switch (name)
            {
                case ActionName.ValidationOverride:
                    return Contracts.Model.ActionNameContract.ValidationOverride;
                case ActionName.PriceOverride:
                    return Contracts.Model.ActionNameContract.PriceOverride;
                case ActionName.DepartmentSale:
                    return Contracts.Model.ActionNameContract.DepartmentSale;
                // Same fallback as the other direction: an unlisted model name becomes
                // ValidationOverride.
                default:
                    return Contracts.Model.ActionNameContract.ValidationOverride;
            }
        }
    }

    public class ActionConverter
    {
        private ActionNameConverter actionNameConverter;
        private UserConverter userConverter;

        public ActionConverter()
        {
            actionNameConverter = new ActionNameConverter();
            userConverter = new UserConverter();
        }

        public List<SmartAction> convert(List<ActionContract> contracts)
        {
            // Null in gives null out here, unlike the model-to-contract list overload, which
            // returns an empty list.
            if (contracts == null)
            {
                return null;
            }

            List<SmartAction> actions = new List<SmartAction>();
            foreach (var contract in contracts)
            {
                // Null elements are not filtered; each one adds a null entry, so the output count
                // always equals the input count.
                var action = convert(contract);
                actions.Add(action);
            }

            return actions;
        }

        public SmartAction convert(ActionContract contract)
        {
            if (contract == null)
            {
                return null;
            }

            // The reason is copied unchanged; only the name and the user are translated.
            return new SmartAction(actionNameConverter.convert(contract.name), contract.reason,
                userConverter.Convert(contract.user));
        }

        public List<ActionContract> convert(List<SmartAction> actions)
        {
            List<ActionContract> actionContracts = new List<ActionContract>();
            // The empty list is created before the null check, so callers of this overload never
            // get null back.
            if (actions == null)
            {
                return actionContracts;
            }

            foreach (var action in actions)
            {
                var contract = convert(action);
                actionContracts.Add(contract);
            }

            return actionContracts;
        }

        public ActionContract convert(SmartAction action)
        {
            if (action == null)
            {
                return null;
            }

            return new ActionContract(actionNameConverter.convert(action.name), action.reason, userConverter.Convert(action.user));
        }
    }
}
