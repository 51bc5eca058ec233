namespace Shared.MivaLin.Contracts.Model{public class ItemUnknownErrorInterventionResultContract : AbstractInterventionResultContract{}}
